/*
 * Runs the shop floor. It spawns a customer at the entrance on a period that shrinks toward a
 * minimum, places arriving customers in a random line with room, and passes unhappy departures to
 * GameManager. Start caches each line's LineManager, and RequestLine, RemoveFromLine and
 * ToggleHolders index that array by line number.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShopManager : MonoBehaviour
{

    public GameObject ShopEnteringObject;

    Vector3 ShopEnteringPosition;
    public Quaternion ShopEnteringRotation;

    public float SpawnPeriod;
    public float SpawnPeriodDecrement; 
    public float SpawnPeriodMinimum;
    public GameObject CustomerPrefab;

    public GameObject[] Lines;
    LineManager[] LinesManager;
    int NumLines;

    public GameObject[] PreviousWaypointsObj;

    int place;
    private GameManager gameManager; 

    public ProductHandler productHandler; 

    // Start is called before the first frame update
    void Start()
    {
        
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        NumLines = Lines.Length;
        ShopEnteringRotation = CustomerPrefab.transform.rotation;
        ShopEnteringPosition = ShopEnteringObject.transform.position;

        LinesManager = new LineManager[NumLines];

        for (int i = 0; i < NumLines; ++i) {
            LinesManager[i] = Lines[i].GetComponent<LineManager>();
        }

        StartCoroutine(StartSpawning());

        // Flips every line holder once at start; Holder flips them again on each pickup and
        // release.
        ToggleHolders(); 

    }

    public void FixedUpdate()
    {
        // Runs once per physics step. With the default 0.02 s step and a decrement of 0.01, the
        // period falls by 0.5 each second until it reaches SpawnPeriodMinimum.
        SpawnPeriod = Mathf.Max(SpawnPeriod - SpawnPeriodDecrement, SpawnPeriodMinimum); 
    }

    public GameObject[] GetPreviousWaypointsObj() {
        return this.PreviousWaypointsObj;

    }

    public bool RequestLine(Person PersonRef, out int place, out int line, out LineManager lineManager) {

        bool noLineFree = true;
        int i = 0;
        // First checks that at least one line has room, so the random draws below end.
        while (noLineFree && i < NumLines) {
            if (!LinesManager[i].isLineFull()) {
                noLineFree = false;
            } else {
                i++;
            }
        }

        if (noLineFree == false) {
            while (true) {
                // Random index from 0 to NumLines - 1; a full line is simply drawn again.
                var randomLine = Random.Range(0, NumLines);
                if (!LinesManager[randomLine].isLineFull()) {
                    place = LinesManager[randomLine].OcuppyLinePlace(PersonRef);
                    line = randomLine;
                    lineManager = LinesManager[randomLine];
                    return true;
                }
            }
        }

        // All lines are full: place -1, line -1 and a null manager tell the Person to turn back.
        place = -1;
        line = -1;
        lineManager = null;
        return false;
    }

    IEnumerator StartSpawning()
    {

        yield return new WaitForSeconds(1);

        while (true)
        {

            Instantiate(CustomerPrefab, ShopEnteringPosition, ShopEnteringRotation);
            // SpawnPeriod is read again on each loop, so the shrinking in FixedUpdate applies to
            // the next wait.
            yield return new WaitForSeconds(SpawnPeriod);
        }
    }

    public void RemoveFromLine(Person person){
        if(person.GetLine() != -1 || person.GetPlace() != -1) {
            LinesManager[person.GetLine()].RemovePersonAt(person.GetPlace()); 
        }
    }

    public void ToggleHolders() {
        foreach(LineManager LM in LinesManager) {
            LM.ToggleHolder(); 
        }
    }

    public void ClientLeft() {
        gameManager.ReportUnhappyCustomer(); 
    }

    public Product ReturnRandomProduct() {
        return productHandler.GetRandomProduct(); 
    }
}
