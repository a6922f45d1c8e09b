using UnityEngine;

// On each car model.
public class PlayShare : MonoBehaviour
{
    public Material bodyMaterial;
}
