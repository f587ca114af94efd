using UnityEngine;

/// <summary>
/// Holds a Product reference and has no per-frame behavior.
/// </summary>
public class HoldingPivot : MonoBehaviour
{
    public Product product; 
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
