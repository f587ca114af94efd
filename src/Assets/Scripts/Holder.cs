/*
 * Lets the player drag customers with the left mouse button. While the button is down and nothing
 * is held, a 2D point raycast under the cursor picks up an object only if it has both Holdable and
 * Person. Pickup takes the person out of its line and clears its line state. Each held frame moves
 * the object to the cursor and tilts it by its motion. On release the drop point decides whether
 * the person joins a line or leaves.
 */
using UnityEngine;

public class Holder : MonoBehaviour
{
    public Camera Cam;
    public float ZOrderToHold;
    bool holding;
    Holdable CurrentHolding;
    Person CurrentPerson;
    Vector3 LastPosition;
    Vector3 HoldPosition;
    public LayerMask DropLayerMask;
    private ShopManager ShopManager;

    // Start is called before the first frame update
    void Start()
    {
        holding = false;
        this.ShopManager = GameObject.Find("Manager").GetComponent<ShopManager>();
    }

    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            if (!holding)
            {
                RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
                
                if (hit.collider != null)
                {
                    CurrentHolding = hit.transform.gameObject.GetComponent<Holdable>();
                    CurrentPerson = hit.transform.gameObject.GetComponent<Person>();
                    if (CurrentHolding && CurrentPerson)
                    {
                        // ToggleHolders flips every line's holder sprite, so each pickup is paired
                        // with the toggle on release to switch them back.
                        ShopManager.ToggleHolders();
                        ShopManager.RemoveFromLine(CurrentPerson); // remover das linhas 
                        CurrentPerson.ClearAttributes(); // limpar os atributos da person para segurar ela mais tranquilamente 
                        CurrentPerson.SetBeingHold(true);
                        
                        holding = true;
                    }

                }
            }
        }
        if (Input.GetMouseButtonUp(0))
        {
            if(holding) {
                ShopManager.ToggleHolders(); 
                CheckBeforeDrop();
            }
            if (CurrentPerson) {
                CurrentPerson.ResetRotation(); 
                CurrentPerson.SetBeingHold(false);  
            }
            holding = false;
        }

        if (holding)
        {
            // LastPosition keeps the previous frame's cursor point, so LastPosition - HoldPosition
            // is this frame's movement, which sets the tilt.
            LastPosition = HoldPosition;
            
            HoldPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
           HoldPosition.z = ZOrderToHold;

            CurrentHolding.HoldTo(HoldPosition);
            CurrentHolding.UpdateRotation(LastPosition - HoldPosition);
        }
    }

    private void CheckBeforeDrop() {
        

        // Only colliders on DropLayerMask within distance 10 count; the zero direction makes this
        // a point test at the cursor.
        RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero, 10f, DropLayerMask);
        
        if (hit.collider != null)
        {
            Debug.Log(hit.collider.name); 
            LineManager LM = hit.transform.gameObject.GetComponent<LineManager>();
            if(LM) {
                // Order matters: OcuppyLinePlace appends the person and sets its place, then the
                // line data is stored, and MoveTo reads that place. A full line sends the person
                // out, which costs a life once it reaches the exit. A drop outside any line leaves
                // the line state cleared, and Person's periodic check then sends it away.
                if(!LM.isLineFull()) {
                    LM.OcuppyLinePlace(CurrentPerson);
                    CurrentPerson.SetCurrentLineManager(LM);
                    CurrentPerson.SetLine(LM.GetLineIndex());
                    CurrentPerson.MoveTo(LM.GetPlacePosition(CurrentPerson.GetPlace())); //chamar depois, apos colocar informacoes na person
                    CurrentPerson.SetIsLeaving(false); 
                    Debug.Log("Released place: " + CurrentPerson.GetPlace());
                    Debug.Log("Released line: " + CurrentPerson.GetLine());
                    
                } else {
                    CurrentPerson.LeaveStore();
                }
            }
            else{
                Debug.Log("Deu errado"); 
            }
            
        }
    }
}
