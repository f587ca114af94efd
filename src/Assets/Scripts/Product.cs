/*
 * Holds one product kind's sprite, workload, price and spawn chance. When an instance starts, it
 * sets its sprite and shifts its local position and rotation by the base values plus a random
 * extra between zero and each offset_random or rotation_random component.
 */
using UnityEngine;

public class Product : MonoBehaviour
{
    public Sprite sprite; 
    public float workload; 
    public float money; 

    public Vector3 offset;
    public Vector3 offset_random; 
    public Vector3 rotation; 
    public Vector3 rotation_random; 
    public int probability; 
    

    SpriteRenderer spriteRenderer; 
    // Start is called before the first frame update
    void Start()
    {
        spriteRenderer = gameObject.GetComponent<SpriteRenderer>(); 
        spriteRenderer.sprite = sprite;

        transform.localPosition += new Vector3(offset.x + Random.Range(0f, offset_random.x), offset.y + Random.Range(0f, offset_random.y), offset.z + Random.Range(0f, offset_random.z)); 
         transform.eulerAngles = new Vector3(rotation.x + Random.Range(0f, rotation_random.x), rotation.y + Random.Range(0f, rotation_random.y), rotation.z + Random.Range(0f, rotation_random.z));
    }

    public float GetWorkload() {
        return this.workload; 
    }

    public float GetMoney() {
        return this.money; 
    }
}
