/*
 * Walks the products in order; each passes when a fresh roll of 0 to 99 is below its probability.
 * It can return null.
 */
using UnityEngine;

public class ProductHandler : MonoBehaviour
{
    public Product[] possibleProducts; 

    public Product GetRandomProduct()
    {
        for(int i = 0; i < possibleProducts.Length; ++i) {
            int randChoice = Random.Range(0, 100); 
            if(possibleProducts[i].probability > randChoice) {
                return possibleProducts[i]; 
            }
        }
        return null; 
    }
}
