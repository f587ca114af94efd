// The scene "main" and the prefabs that it holds, set up with Unity's own calls in place of the editor's files.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// The layer of the three checkout objects. The holder's drop mask is this layer's one bit, 1
    /// &lt;&lt; 8 = 256, so only boxes on this layer match it.
    /// </summary>
    const int LinesLayer = 8;

    /// <summary>
    /// The camera comes first and carries the MainCamera tag, because Camera.main at the end looks
    /// for a live camera with that tag; if it were made later or left untagged, the holder would
    /// get null.
    /// </summary>
    static void Main()
    {
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);

        var gameManager = new GameObject("GameManager").AddComponent<GameManager>();
        gameManager.music = Clip("Game music");
        gameManager.TimerText = AddText("Timer");
        gameManager.RemainingText = AddText("Remaining");
        gameManager.MoneyText = AddText("Cash");
        // Three lives: the tests read "Remaining: 3" at the start and lose one for each angry
        // customer.
        gameManager.RemainingLives = 3;

        var shopManager = new GameObject("Manager").AddComponent<ShopManager>();
        // The entrance and the waypoints are bare positions with no components, all to the left of
        // the lines at x = 6.
        shopManager.ShopEnteringObject = AddPlace("Entrance", -10, 0);
        shopManager.PreviousWaypointsObj = new[] { AddPlace("Waypoint 1", -7, 0), AddPlace("Waypoint 2", -4, 2), AddPlace("Waypoint 3", -1, 0) };
        shopManager.SpawnPeriod = 4;
        shopManager.SpawnPeriodDecrement = 0.0004f;
        shopManager.SpawnPeriodMinimum = 0.25f;
        // The prefab is a template, so none of its behaviours run until a copy is made with
        // Instantiate; the tests find such copies as Customer(Clone).
        shopManager.CustomerPrefab = CustomerPrefab();
        // It is put on the Manager object itself, which is where the tests look it up by that
        // name.
        shopManager.productHandler = shopManager.gameObject.AddComponent<ProductHandler>();
        shopManager.productHandler.possibleProducts = new[]
        {
            ProductPrefab("Milk", 2, 8, 30),
            ProductPrefab("Bread", 1, 5, 30),
            ProductPrefab("Television", 6, 40, 10),
        };
        shopManager.Lines = new[] { AddLine(0, 3), AddLine(1, 0), AddLine(2, -3) };

        var holder = new GameObject("Holder").AddComponent<Holder>();
        holder.Cam = Camera.main;
        holder.ZOrderToHold = -1;
        holder.DropLayerMask = 1 << LinesLayer;
    }

    static GameObject AddPlace(string name, float x, float y)
    {
        var place = new GameObject(name);
        place.transform.position = new Vector3(x, y, 0);
        return place;
    }

    // A checkout: customers queue leftwards from it; its marker shows while a customer is held.
    static GameObject AddLine(int lineIndex, float y)
    {
        // Each box is 9 by 2 around x = 6, so it covers x from 1.5 to 10.5 and one unit above and
        // below the line. With the lines at y = 3, 0 and -3 the boxes never overlap, and a point
        // at y = -6 falls in none of them.
        var line = AddPlace("Line " + lineIndex, 6, y);
        line.layer = LinesLayer;
        line.AddComponent<BoxCollider2D>().size = new Vector2(9, 2);
        var lineManager = line.AddComponent<LineManager>();
        lineManager.lineIndex = lineIndex;
        lineManager.lineOffset = 1.2f;
        lineManager.maxLineSize = 4;
        lineManager.ServicePeriod = 1;
        lineManager.ServiceValue = 1;
        // The marker sits on the line's own position; the parent setter keeps that world position,
        // so its local offset is zero.
        var marker = AddPlace("Marker " + lineIndex, 6, y);
        marker.transform.parent = line.transform;
        lineManager.holderRenderer = marker.AddComponent<SpriteRenderer>();
        return line;
    }

    static GameObject CustomerPrefab()
    {
        // Children and components are added after the template flag is set, so AddComponent sees a
        // root that is not live and calls no Awake on them.
        var customer = Engine.Prefab("Customer");
        customer.transform.eulerAngles = new Vector3(0, 180, 0);
        var holdingPivot = new GameObject("HoldingPivot");
        holdingPivot.transform.parent = customer.transform;
        holdingPivot.transform.localPosition = new Vector3(0.3f, 0.2f, -0.1f);
        holdingPivot.AddComponent<HoldingPivot>();

        var person = customer.AddComponent<Person>();
        person.cashingClip = Clip("Cash register");
        person.angryClip = Clip("Angry customer");
        person.Speed = 4;
        person.baseValue = 5;
        person.checkingDelay = 0.5f;
        // -1 is also the line index that RequestLine gives back when it finds no line.
        person.CurrentPlace = -1;
        person.CurrentLine = -1;
        person.ServiceAmount = 1;
        person.holdingPivot = holdingPivot;
        // A held customer rides 0.5 above the drop point; the drag test checks exactly that offset
        // over a line.
        customer.AddComponent<Holdable>().HoldingHeight = 0.5f;
        customer.AddComponent<CustomerBehavior>();
        customer.AddComponent<Animator>();
        customer.AddComponent<SpriteRenderer>();
        customer.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
        return customer;
    }

    static Product ProductPrefab(string name, float workload, float money, int probability)
    {
        var product = Engine.Prefab(name).AddComponent<Product>();
        product.gameObject.AddComponent<SpriteRenderer>();
        product.workload = workload;
        product.money = money;
        product.probability = probability;
        product.offset_random = new Vector3(0.1f, 0.1f, 0);
        product.rotation_random = new Vector3(0, 0, 20);
        return product;
    }
}
