/*
 * Runs a vertically scrolled shop grid built from five row holders, "Holder kupovina red_0" to
 * "red_4". Each holder has a ShopKartica and the frozen animation clip "SCROLL shopa".
 * OpenCategory loads a category's items through NativeShopItems, works out how many rows are
 * needed and spaces the five holders evenly along the clip. Update turns mouse drags into a
 * decaying force and applies it to every holder's clip each frame. It tells a tap on an item
 * object from a drag and sends the tap to the item component that matches lastCategory.
 */
using UnityEngine;
using System.Collections;

public class ShopKarticeManager : MonoBehaviour
{

    public GameObject kamera;
    /// <summary>
    /// Rows needed for the current category, rounded up so a partial last row counts.
    /// </summary>
    public int countKartice = 200;
    /// <summary>
    /// Set every frame while force is non-zero: true for positive force, false for negative.
    /// </summary>
    public bool isBackward;
    public int thumbCount = 3;
    /// <summary>
    /// Screen pixels per world unit of the orthographic camera; for example, a 1080-pixel-high
    /// screen with size 5 gives 108.
    /// </summary>
    private float aspectRatio;

    /// <summary>
    /// Pointer screen y; Update moves StartY to EndY each frame, so only the latest movement adds
    /// force.
    /// </summary>
    private float StartY;
    private float EndY;
    /// <summary>
    /// Scroll momentum in world units; it is built by dragging, decays every frame and is zeroed
    /// once negligible.
    /// </summary>
    private float force;
    public float speed = 10;
    private GameObject clickedOn;
    private bool isScrollMode;
    private Vector3 myOldPosition;
    public static ShopItem pressedShopItem = null;
    private string karticaScrol = "SCROLL shopa";
    /// <summary>
    /// The string "null" means no category is open; OpenCategory compares against it to skip
    /// reloading.
    /// </summary>
    private string lastCategory = "null";


    IEnumerator OpenCategory(string category)
    {
        // Reopening the current category replays only the shop animation, and only if ModeManager
        // holds items.
        if (lastCategory == category)
        {
            if ((ModeManager.listCurrentModeItems != null) && (ModeManager.listCurrentModeItems.Count != 0))
            {
                transform.parent.GetComponent<Animation>().PlayFromStart("SHOP izlazi");
            }

            yield break;
        }


        // Recorded before the item check, so an empty category still counts as opened.
        lastCategory = category;
        NativeShopItems.SetListCurrentModeItems(category);
        if ((NativeShopItems.listCurrentModeItems != null) && (NativeShopItems.listCurrentModeItems.Count != 0))
        {
            transform.parent.GetComponent<Animation>().PlayFromStart("SHOP izlazi");
            // Ceiling division: 10 items with thumbCount 3 gives 3 + 1 = 4 rows, while 9 items
            // gives exactly 3.
            countKartice = (NativeShopItems.listCurrentModeItems.Count / thumbCount) + ((NativeShopItems.listCurrentModeItems.Count % thumbCount == 0) ? 0 : 1);
            // Each holder's SetStartNum coroutine is started by name with 0.1f.
            transform.FindChild("Holder kupovina red_0").GetComponent<ShopKartica>().StartCoroutine("SetStartNum", 0.1f);
            transform.FindChild("Holder kupovina red_1").GetComponent<ShopKartica>().StartCoroutine("SetStartNum", 0.1f);
            transform.FindChild("Holder kupovina red_2").GetComponent<ShopKartica>().StartCoroutine("SetStartNum", 0.1f);
            transform.FindChild("Holder kupovina red_3").GetComponent<ShopKartica>().StartCoroutine("SetStartNum", 0.1f);
            transform.FindChild("Holder kupovina red_4").GetComponent<ShopKartica>().StartCoroutine("SetStartNum", 0.1f);


            // Rows are positioned before SetTypeKartice assigns the category to their thumbnails.
            setStartPosition();

            SetTypeKartice(category);


            yield break;
        }
    }



    public void ClearKartice()
    {
        transform.FindChild("Holder kupovina red_0").GetComponent<ShopKartica>().ClearThumb();
        transform.FindChild("Holder kupovina red_1").GetComponent<ShopKartica>().ClearThumb();
        transform.FindChild("Holder kupovina red_2").GetComponent<ShopKartica>().ClearThumb();
        transform.FindChild("Holder kupovina red_3").GetComponent<ShopKartica>().ClearThumb();
        transform.FindChild("Holder kupovina red_4").GetComponent<ShopKartica>().ClearThumb();
    }

    public void RefreshKartice()
    {
        transform.FindChild("Holder kupovina red_0").GetComponent<ShopKartica>().RefreshThumb();
        transform.FindChild("Holder kupovina red_1").GetComponent<ShopKartica>().RefreshThumb();
        transform.FindChild("Holder kupovina red_2").GetComponent<ShopKartica>().RefreshThumb();
        transform.FindChild("Holder kupovina red_3").GetComponent<ShopKartica>().RefreshThumb();
        transform.FindChild("Holder kupovina red_4").GetComponent<ShopKartica>().RefreshThumb();
    }

    private void SetTypeKartice(string category)
    {
        transform.FindChild("Holder kupovina red_0").GetComponent<ShopKartica>().SetTypeThumb(category);
        transform.FindChild("Holder kupovina red_1").GetComponent<ShopKartica>().SetTypeThumb(category);
        transform.FindChild("Holder kupovina red_2").GetComponent<ShopKartica>().SetTypeThumb(category);
        transform.FindChild("Holder kupovina red_3").GetComponent<ShopKartica>().SetTypeThumb(category);
        transform.FindChild("Holder kupovina red_4").GetComponent<ShopKartica>().SetTypeThumb(category);
    }

    public void SetLanguage()
    {
        transform.FindChild("Holder kupovina red_0").GetComponent<ShopKartica>().SetLanguage();
        transform.FindChild("Holder kupovina red_1").GetComponent<ShopKartica>().SetLanguage();
        transform.FindChild("Holder kupovina red_2").GetComponent<ShopKartica>().SetLanguage();
        transform.FindChild("Holder kupovina red_3").GetComponent<ShopKartica>().SetLanguage();
        transform.FindChild("Holder kupovina red_4").GetComponent<ShopKartica>().SetLanguage();
    }


    /// <summary>
    /// Resetting lastCategory makes the next OpenCategory reload even the same category.
    /// </summary>
    public void StopOpenCategory()
    {
        StopCoroutine("OpenCategory");
        lastCategory = "null";

    }

    IEnumerator ForceScroll()
    {
        yield return null;
        // Removes 0.6 of momentum one frame after starting.
        force -= 0.6f;
    }

    void Awake()
    {
        myOldPosition = transform.localPosition;
    }


    // Use this for initialization
    void Start()
    {
        // Screen.height is converted to float before dividing by the float size.
        aspectRatio = Screen.height / (kamera.GetComponent<Camera>().orthographicSize * 2);
    }

    public void setStartPosition()
    {
        // The five rows sit 0.2 apart on the same clip, covering it evenly. Speed 0 freezes each
        // clip so only the force code moves them.
        transform.FindChild("Holder kupovina red_0").GetComponent<Animation>()[karticaScrol].normalizedTime = 0.0f;
        transform.FindChild("Holder kupovina red_0").GetComponent<Animation>()[karticaScrol].speed = 0.0f;
        transform.FindChild("Holder kupovina red_0").GetComponent<Animation>().Play(karticaScrol);

        transform.FindChild("Holder kupovina red_1").GetComponent<Animation>()[karticaScrol].normalizedTime = 0.2f;
        transform.FindChild("Holder kupovina red_1").GetComponent<Animation>()[karticaScrol].speed = 0.0f;
        transform.FindChild("Holder kupovina red_1").GetComponent<Animation>().Play(karticaScrol);


        transform.FindChild("Holder kupovina red_2").GetComponent<Animation>()[karticaScrol].normalizedTime = 0.4f;
        transform.FindChild("Holder kupovina red_2").GetComponent<Animation>()[karticaScrol].speed = 0.0f;
        transform.FindChild("Holder kupovina red_2").GetComponent<Animation>().Play(karticaScrol);


        transform.FindChild("Holder kupovina red_3").GetComponent<Animation>()[karticaScrol].normalizedTime = 0.6f;
        transform.FindChild("Holder kupovina red_3").GetComponent<Animation>()[karticaScrol].speed = 0.0f;
        transform.FindChild("Holder kupovina red_3").GetComponent<Animation>().Play(karticaScrol);


        transform.FindChild("Holder kupovina red_4").GetComponent<Animation>()[karticaScrol].normalizedTime = 0.8f;
        transform.FindChild("Holder kupovina red_4").GetComponent<Animation>()[karticaScrol].speed = 0.0f;
        transform.FindChild("Holder kupovina red_4").GetComponent<Animation>().Play(karticaScrol);
    }


    // Update is called once per frame
    void Update()
    {

        // Input is ignored while the shop's parent sits below local y 10.
        if (transform.parent.localPosition.y < 10)
        {
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            clickedOn = RaycastFunction(Input.mousePosition);

            // A press on one of the three item objects starts in tap mode; a press anywhere else
            // scrolls.
            if (clickedOn != null && (clickedOn.name == "Predmet za kupovinu3" || clickedOn.name == "Predmet za kupovinu2" || clickedOn.name == "Predmet za kupovinu1"))
            {
                isScrollMode = false;
            }
            else
            {
                isScrollMode = true;
            }
            StartY = EndY = Input.mousePosition.y;
        }

        else if (Input.GetMouseButtonUp(0))
        {
            GameObject upObject = RaycastFunction(Input.mousePosition);
            // A tap counts only if no drag switched to scroll mode and the release hits the same
            // object as the press.
            if ((!isScrollMode) && (upObject == clickedOn))
            {
                if (clickedOn.name == "Predmet za kupovinu3" || clickedOn.name == "Predmet za kupovinu2" || clickedOn.name == "Predmet za kupovinu1")
                {
                    // An unlisted category ignores the tap.
                    switch (lastCategory)
                    {
                        case "CIRKONI":
                            clickedOn.GetComponent<ShopItemCirkon>().clikOnMe();
                            break;
                        case "JEWELS":
                            clickedOn.GetComponent<ShopItemJewel>().clikOnMe();
                            break;
                        case "LAKOVI":
                            clickedOn.GetComponent<ShopItemLak>().clikOnMe();
                            break;
                        case "STICKERS":
                            clickedOn.GetComponent<ShopItemStiker>().clikOnMe();
                            break;
                        case "PATERNS":
                            clickedOn.GetComponent<ShopItemPatern>().clikOnMe();
                            break;
                    }
                }
                else
                {
                    Debug.Log(" clickOther = " + clickedOn.name);
                }
            }
        }




        // Dragging is tracked only while the press began on an object other than DugmeBack0.
        if (Input.GetMouseButton(0) && clickedOn != null && clickedOn.name != "DugmeBack0")
        {


            // World y of the screen's bottom edge; subtracting it converts a pixel offset into a
            // world distance.
            float PlaneStartY = kamera.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(0, 0, 0)).y;

            if (!isScrollMode)
            {
                // A press becomes a scroll once the pointer moves more than a tenth of the item
                // collider's height; for a 2-unit collider that is 0.2 world units.
                if (Mathf.Abs(kamera.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(0, Input.mousePosition.y - StartY, 0)).y - PlaneStartY) > (0.1 * clickedOn.GetComponent<Collider>().bounds.size.y))
                {
                    isScrollMode = true;
                }
            }
            else
            {
                EndY = Input.mousePosition.y;
                // Dragging upward makes EndY exceed StartY, so force becomes negative; the drag is
                // scaled by frame time and speed.
                force = force + (kamera.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(0, (StartY - EndY), 0)).y - PlaneStartY) * Time.deltaTime * speed;
                StartY = EndY;
            }
        }

        if (Mathf.Abs(force) > 0.00001f)
        {
            if (force > 0)
            {
                isBackward = true;
            }
            else
            {
                isBackward = false;
            }
            // Every row gets the same force, 200 and its own ShopKartica, so the five rows move
            // together.
            StartCoroutine(transform.FindChild("Holder kupovina red_0").GetComponent<Animation>().PlayFrame(karticaScrol, force, 200, transform.FindChild("Holder kupovina red_0").GetComponent<ShopKartica>()));
            StartCoroutine(transform.FindChild("Holder kupovina red_1").GetComponent<Animation>().PlayFrame(karticaScrol, force, 200, transform.FindChild("Holder kupovina red_1").GetComponent<ShopKartica>()));
            StartCoroutine(transform.FindChild("Holder kupovina red_2").GetComponent<Animation>().PlayFrame(karticaScrol, force, 200, transform.FindChild("Holder kupovina red_2").GetComponent<ShopKartica>()));
            StartCoroutine(transform.FindChild("Holder kupovina red_3").GetComponent<Animation>().PlayFrame(karticaScrol, force, 200, transform.FindChild("Holder kupovina red_3").GetComponent<ShopKartica>()));
            StartCoroutine(transform.FindChild("Holder kupovina red_4").GetComponent<Animation>().PlayFrame(karticaScrol, force, 200, transform.FindChild("Holder kupovina red_4").GetComponent<ShopKartica>()));

            // Momentum decays faster while held: 0.92 per frame versus 0.95 after release, so a
            // released force of 1 falls to about 0.60 in ten frames.
            if (Input.GetMouseButton(0))
            {
                force = force * 0.92f;
            }
            else
            {
                force = force * 0.95f;
            }
        }
        else
        {
            // Forces below 0.00001 are snapped to zero, which ends the scrolling.
            force = 0;
        }
    }

    private GameObject RaycastFunction(Vector3 vector)
    {
        // Mask 1 hits only layer 0, and only within 500 units of the camera.
        int layerMask = 1;
        Ray r = kamera.GetComponent<Camera>().ScreenPointToRay(vector);
        RaycastHit hit;

        if (Physics.Raycast(r, out hit, 500, layerMask))
        {
            return hit.collider.gameObject;
        }
        return null;
    }
}
