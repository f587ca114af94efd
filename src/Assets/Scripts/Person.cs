/*
 * Drives one customer from spawn to exit. Start copies ShopManager's entrance waypoints and picks
 * a random product, whose workload becomes the service amount. The person walks forward waypoint
 * by waypoint; past the last one it asks ShopManager for a line, or turns back if every line is
 * full. While it is queued, LineManager drains ServiceAmount. Once that drops below zero the
 * person leaves the line, pays and is destroyed. Walking back past the first waypoint destroys it
 * and reports an unhappy customer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class Person : MonoBehaviour
{

    

    public AudioClip cashingClip;
    public AudioClip angryClip;
    public float Speed;
    public bool IsMoving;
    public bool hasProduct;
    bool IsBeingHold;
    public float baseValue; 
    public GameObject holdingPivot; 
    Vector3 TargetPosition;

    Vector3[] PreviousWaypoints;
    int NumWaypoints;
    public int CurrentWaypoint;
    public bool isSelectingLine;
    public bool isLeaving;
    public int CurrentPlace;
    public int CurrentLine;
    public float ServiceAmount;
    ShopManager ShopManager;
    public LineManager CurrentLineManager;
    private GameManager gameManager; 
    private Product productBeingHold; 


    private Animator animator; 

    public float checkingDelay; 
   

    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>(); 

        CurrentWaypoint = 0;
        isSelectingLine = true;
        isLeaving = false;
        this.ShopManager = GameObject.Find("Manager").GetComponent<ShopManager>();
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

        GameObject[] PreviousWaypointsObj = ShopManager.GetPreviousWaypointsObj();

        NumWaypoints = PreviousWaypointsObj.Length;
        PreviousWaypoints = new Vector3[NumWaypoints];

 
        for (int i = 0; i < NumWaypoints; ++i) {
            PreviousWaypoints[i] = PreviousWaypointsObj[i].transform.position;
        }

        ReceiveProduct(ShopManager.ReturnRandomProduct()); 


        MoveNext();

        StartCoroutine(CheckServiceAmount());

    }

    // Update is called once per frame
    void Update()
    {
        animator.SetBool("IsMoving", IsMoving); 
        animator.SetBool("IsHolding", IsBeingHold); 
        animator.SetBool("hasProduct", hasProduct);
        if (IsMoving) {
            float step = Speed * Time.deltaTime; // calculate distance to move
            transform.position = Vector3.MoveTowards(transform.position, TargetPosition, step);

            // Arrival means within 0.1 units. While selecting a line it keeps walking forward,
            // while leaving it keeps walking back, and otherwise it stops at its line place.
            if (Vector3.Distance(transform.position, TargetPosition) < 0.1f) {

                IsMoving = false;

                if (isSelectingLine) {
                    MoveNext();
                } else
                if (isLeaving) {
                    MoveBack();
                }
            }
        }
    }

    /// <summary>
    /// Marks the person as in no line and not walking, so a drag can move it freely.
    /// CheckServiceAmount reads the -1 values and null manager as having no line.
    /// </summary>
    public void ClearAttributes() {
        TargetPosition = Vector3.zero;
        isSelectingLine = false;
        isLeaving = false;
        CurrentPlace = -1;
        CurrentLine = -1;
        IsMoving = false;
        CurrentLineManager = null;
    }

    public void SetIsMoving(bool newIsMoving) {
        IsMoving = newIsMoving;
    }

    void MoveNext() {
        if (CurrentWaypoint >= NumWaypoints) {

            // Example with three entrance waypoints: after visiting 0, 1 and 2, CurrentWaypoint is
            // 3, so the line request runs here. On refusal CurrentWaypoint drops to 2 and MoveBack
            // lowers it to 1, so the walk back starts toward waypoint 1.
            if (ShopManager.RequestLine(this, out CurrentPlace, out CurrentLine, out CurrentLineManager)) {
                TargetPosition = CurrentLineManager.GetPlacePosition(CurrentPlace);
                MoveTo(TargetPosition);
            } else {
                isLeaving = true;
                CurrentWaypoint--;
                MoveBack();
            }
            isSelectingLine = false;
        } else {
            MoveTo(PreviousWaypoints[CurrentWaypoint]);
            CurrentWaypoint++;
        }
    }

    void MoveBack() {

        CurrentWaypoint--;
        if (CurrentWaypoint < 0) {
            // Destroy takes effect at the end of the frame, so the report below still runs.
            Destroy(gameObject);
            ShopManager.ClientLeft();
        } else {
            MoveTo(PreviousWaypoints[CurrentWaypoint]);
        }
    }

    public void MoveTo(Vector3 position) {
        TargetPosition = position;

        position = position - transform.position;

        IsMoving = true;
    }

    public void SetPlace(int newPlace) {
        CurrentPlace = newPlace;
    }
    public void SetCurrentLineManager(LineManager lineManager) {
        CurrentLineManager = lineManager;
    }

    public void SetIsLeaving(bool newIsLeaving) {
        isLeaving = newIsLeaving;
    }

    public void SetBeingHold(bool newIsBeingHold) {
        IsBeingHold = newIsBeingHold;
    }

    public void ResetRotation() {
        transform.eulerAngles = new Vector3(0, 180, 0);
    }

    public int GetPlace() {
        return CurrentPlace;
    }

    public int GetLine() {
        return CurrentLine;
    }

    public void SetLine(int newLine) {
        CurrentLine = newLine;
    }

    public void SetServiceAmount(float newServiceAmount) {
        ServiceAmount = newServiceAmount;
    }

    public void ReceiveProduct(Product product) {
        if(product) {
            GameObject holdingProduct = Instantiate(product.gameObject, holdingPivot.transform.position, Quaternion.identity);
            ServiceAmount = product.GetWorkload(); //metros cubicos 
            holdingProduct.transform.parent = this.gameObject.transform; 
            hasProduct = true; 
            productBeingHold = product; 
        }
    }

    public bool CanDoService() {
        return (!IsMoving && !isSelectingLine && !isLeaving);
    }

    public void DoService(float Amount) {
        ServiceAmount -= Amount;
        // Strictly below zero: a workload of 10 served 5 at a time needs three ticks (10 to 5, 5
        // to 0, 0 to -5).
        if (ServiceAmount < 0) {
            CompleteService();
        }
    }

    private void CompleteService() //quando termina o rpocesso na maquina, retira da fila e calcula o score
    {
        // Frees the front place of its line before the object is destroyed. Pay is the product's
        // money, or baseValue when no product was given.
        CurrentLineManager.DeocuppyLinePlace();
        SoundManager.instance.PlaySingle(cashingClip, 0.9f);
        if(productBeingHold) {
            gameManager.AddMoney(productBeingHold.GetMoney());
        } else {
            gameManager.AddMoney(baseValue); 
        }
        
        Destroy(gameObject);
    }

    IEnumerator CheckServiceAmount()
    {
        while(true) {
            // Every checkingDelay seconds, a person with no line that is not walking in, walking
            // out or being dragged is sent away.
            if(CurrentLine == -1 || CurrentPlace == -1 || CurrentLineManager == null) {
                if(!isLeaving && !isSelectingLine && !IsBeingHold) {
                    LeaveStore();
                }
            }
            yield return new WaitForSeconds(checkingDelay);
        }
    }

    public void LeaveStore() {
        
        SoundManager.instance.PlaySingle(angryClip, 1.3f);
        isLeaving = true; 
        IsMoving = true; 
        // Setting CurrentWaypoint to NumWaypoints lets MoveBack step to the last entrance waypoint
        // and walk the route in reverse.
        CurrentWaypoint = NumWaypoints; 
        MoveBack();
    }
}
