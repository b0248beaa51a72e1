using UnityEngine;

/// <summary>
/// Serializable so instances can be edited as entries of an inspector list or array.
/// </summary>
[System.Serializable]
public class ParticleExamples
{
    public string title;            // This is the title text that will be displayed in the menu

    [TextArea(2,10)]                // Add a text area in the inspector, which will show a resizable text area in the editor
    public string description;      // This is the description text displayed in the menu

    public bool isWeaponEffect;     // Used to create special effects like anti-material or rifle bullet. These scripts will use the hit logic of the bullet, not a collider

    public GameObject particleSystemGO; // Reference to the actual particle system prefab. This one will be instantiated into the world in the correct position

    public Vector3 particlePosition;    // This is the offset position when the system is instantiated. Feel free to play with these values and see how it affects the outcome
    public Vector3 particleRotation;    // Same as above, but with rotation
}
