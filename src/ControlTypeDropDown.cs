using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// Options are appended to what the dropdown already holds. The saved Controller value is the
/// zero-based option index, so it matches ControlTypes only if the dropdown starts empty.
/// </summary>
public class ControlTypeDropDown : MonoBehaviour
{
    //Storing the TMPro reference of DropDown
    public TMP_Dropdown ControlDropDown;

    //List of the Different Type Of Controls
    List<string> ControlTypes = new List<string>() {"Type A", "Type B", "Type C"};
    // Start is called before the first frame update
    void Start()
    {
        //  Calling Populate List For Populating the DropDown List
        PopulateControlList();
    }

    // Combining the Dropdown List Item
    void PopulateControlList()
    {
       //Populate The Dropdown Items
        ControlDropDown.AddOptions(ControlTypes);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    // Event triggered while the Dropdown is changed
    public void DropDownChange(int ControlIndex)
    {
        //Storing the Player pref for Particular Control - 0 , 1 , 2 
        PlayerPrefs.SetInt("Controller", ControlIndex);
    }
}
