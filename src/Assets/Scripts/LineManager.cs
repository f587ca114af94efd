/*
 * Runs one checkout line: a row of maxLineSize waypoints and a list of queued persons in place
 * order. A coroutine serves whoever is at the front. Persons join at the back through
 * OcuppyLinePlace. Removal from the front or the middle moves everyone behind forward one place.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LineManager : MonoBehaviour
{
    public float lineOffset;
    public int maxLineSize;
    public float ServicePeriod;
    public float ServiceValue;

    public SpriteRenderer holderRenderer; 
    public int lineIndex;
    private Vector3[] waypoints;
    public List<Person> CurrentPersons;
    IEnumerator ServiceCoroutine; 

    void Awake()
    {
        CurrentPersons = new List<Person>();
    }

    // Start is called before the first frame update
    void Start()
    {
        waypoints = new Vector3[maxLineSize];
        for (int i = 0; i < maxLineSize; ++i)
        {
            // Example: at x = 5 with lineOffset 1.5, places 0, 1 and 2 sit at x = 5, 3.5 and 2;
            // place 0 is the front.
            waypoints[i] = new Vector3(gameObject.transform.position.x - i * lineOffset, gameObject.transform.position.y, gameObject.transform.position.z);
        }

        ServiceCoroutine = StartService(); // at the beggining 

        StartCoroutine(ServiceCoroutine);
    }

    // Update is called once per frame
    void Update()
    {

    }



    public bool isLineFull()
    {
        // Full once the count reaches maxLineSize, the waypoint count; callers check this before
        // OcuppyLinePlace so the new place indexes a waypoint.
        if (CurrentPersons.Count >= maxLineSize)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public Vector3 GetPlacePosition(int place)
    {
        return waypoints[place];
    }


    public int GetLineIndex()
    {
        return lineIndex;
    }

    public int OcuppyLinePlace(Person PersonRef)
    {
        CurrentPersons.Add(PersonRef);
        // The new place is the last list index: joining a line that holds two persons gives place
        // 2.
        PersonRef.SetPlace(CurrentPersons.Count - 1);

        return CurrentPersons.Count - 1;
    }

    public void DeocuppyLinePlace()
    {
        
        CurrentPersons.RemoveAt(0); 
        Debug.Log("Line index: " + lineIndex);
        ShiftLine();
        
    }

    IEnumerator StartService()
    {
        while (true)
        {
            // Every ServicePeriod seconds, only the front person, if ready, has ServiceValue taken
            // off its remaining work; persons behind it wait.
            if (CurrentPersons.Count >= 1)
            {
                if (CurrentPersons[0].CanDoService())
                {
                    CurrentPersons[0].DoService(ServiceValue);
                }
            }
            yield return new WaitForSeconds(ServicePeriod);
        }
    }

    public void RemovePersonAt(int index)
    {
        CurrentPersons.RemoveAt(index); //when a person is remove from a place PLACE PLACE <- PLACE+1 PLACE+1 <- PLACE+2 
        ShiftLine(index);
        
         
        
    }

    private void ShiftLine(int index)
    {
        // Each person from the removed index onward moves up one place: removing place 1 from
        // places 0 to 3 moves the former places 2 and 3 to waypoints 1 and 2.
        for(int i = index; i < CurrentPersons.Count; i++) {
            Person currPerson = CurrentPersons[i]; 
           
            int currPlace = currPerson.GetPlace()-1; 
            currPerson.MoveTo(waypoints[currPlace]); 
            currPerson.SetPlace(currPlace);
            
        }
    }
    
    private void ShiftLine()
    {
        foreach(Person currPerson in CurrentPersons) {
          
            int currPlace = currPerson.GetPlace()-1; 
            currPerson.MoveTo(waypoints[currPlace]);
            currPerson.SetPlace(currPlace);
            
        }
    }

    public void ToggleHolder() {
        holderRenderer.enabled = !holderRenderer.enabled;
    }
}
