using UnityEngine;

public class MaterialColourShift : MonoBehaviour
{
    public Material GreenMaterial1;
    public Color GreenMaterial1StartColour;
    public Color GreenMaterial1EndColour;
    public Color CurrentColour;
    public float Speed;
    // Start is called before the first frame update
    void Start()
    {
        GreenMaterial1.color = GreenMaterial1StartColour;
    }

    // Update is called once per frame
    void Update()
    {
        // Sin of speed times elapsed time, so the colour cycles over time; negative values clamp
        // to the start colour.
        GreenMaterial1.color = Color.Lerp(GreenMaterial1StartColour, GreenMaterial1EndColour, Mathf.Sin(Speed * Time.time));
        CurrentColour = GreenMaterial1.color;
    }

}
