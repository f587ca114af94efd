using UnityEngine;

public class Holdable : MonoBehaviour
{
    public float HoldingHeight;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void HoldTo(Vector3 position)
    {
        // Lifts the object HoldingHeight above the given point.
        transform.position = new Vector3(position.x, position.y + HoldingHeight, position.z);
    }

    /// <summary>
    /// Tilts around z by 20 degrees per unit of the vector's length, signed by x. For example,
    /// (-0.5, 0) gives z = -10.
    /// </summary>
    public void UpdateRotation(Vector3 IndicationVector)
    {
        if(IndicationVector.x < 0)
        {
            transform.eulerAngles = new Vector3(0, 180, -IndicationVector.magnitude * 20);
        }
        else
        {
            transform.eulerAngles = new Vector3(0, 180, IndicationVector.magnitude * 20);
        }
    }
}
