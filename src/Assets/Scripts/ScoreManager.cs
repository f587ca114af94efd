/*
 * Carries the final time and cash from the game scene to the Ending scene; Awake keeps it alive
 * across scene loads.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour
{
    public float finalTimer ; 
    public float finalMoney ;

    private void Awake()
{
        DontDestroyOnLoad(this);
    }


    public void SetScore(float newFinalTimer, float newFinalMoney) {
        finalTimer = newFinalTimer; 
        finalMoney = newFinalMoney; 
    }

    public float GetScore() {
        return finalTimer; 
    }

    public float GetMoney() {
        return finalMoney; 
    }
}
