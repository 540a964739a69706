/*
 * Makes a UI tool draggable across a canvas, with its behaviour chosen by its actionOnItem mode
 * and by its own GameObject name. The drag handlers move the item with the pointer, swap its
 * sprite and sounds, and snap it back on release. Dropping the item on an object named like
 * itemDropBase raises GameManager counters, and OnEndDrag checks those counters to move through a
 * chain of panels: Touizermain, then Cottonmain, then DarkRemovermain, then Maskmain. Rubbing an
 * object named like itemToRub fades images and drives a repeating bar fill; when the bar is full,
 * AfterBarFill runs that tool's finishing step and ResetBarFiller clears the bar. Scene objects
 * are mostly looked up by name or tag when needed, and state is shared through the SoundManager,
 * GameManager and SoapSpaScript singletons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class InteractableItem : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler, IPointerClickHandler
{
    /// <summary>
    /// Selects which handler branches run: DragDrop counts drops on itemDropBase, DragRubExit fills
    /// the bar while touching itemToRub, and DragSubMenuAppear turns off dragging.
    /// </summary>
    public ActionOnItem actionOnItem;

    public enum ActionOnItem
    {
        DragDrop, DragRubExit, DragSubMenuAppear, RemoveAddItems
    }

    public enum CURRENTMODE
    {
        DragDrop,
        DragRubExit,
        DragSubMenuAppear,
        RemoveAddItems
    }
	public CURRENTMODE current_mod;

    /// <summary>
    /// Local position captured in OnBeginDrag and written back in OnEndDrag, so the item returns to
    /// its slot after each drag.
    /// </summary>
    private Vector3 startPosition;

    public GameObject itemToSpawn;

    /// <summary>
    /// Matched by name, not by reference: any collider whose GameObject has the same name counts as
    /// a drop target.
    /// </summary>
    public GameObject itemDropBase;

	/// <summary>
	/// Shown while the item is dragged; orignalSprite is put back in OnEndDrag, with SetNativeSize
	/// applied after each swap.
	/// </summary>
	public Sprite dragSprite;

	public Sprite orignalSprite;

    /// <summary>
    /// Also matched only by name, in OnTriggerStay2D and OnTriggerExit2D.
    /// </summary>
    public GameObject itemToRub;

	public GameObject NextButton;

	public GameObject container;

	public GameObject bg;

	private float SoapOnHandAlpha;

    public GameObject subItemHolder;

    private Color SoaponHandcolor;

    /// <summary>
    /// When true, OnBeginDrag and the movement part of OnDrag do nothing. ResetBarFiller sets it to
    /// true, and AfterBarFill sets it back to false only for PaintBrush and Scissor2.
    /// </summary>
    public bool isItemInstantiated;

    private Vector3 gridpos,paintbrushpos;

    private Vector2 pos;

    private Canvas myCanvas;

    /// <summary>
    /// Guards InvokeRepeating so that only one StartFillingBar timer runs per contact;
    /// OnTriggerExit2D clears it.
    /// </summary>
    private bool isRubbing;

    private bool isBarComplte;

    /// <summary>
    /// Its first child must carry an Image whose fillAmount shows the progress.
    /// </summary>
    public GameObject barFiller;

    /// <summary>
    /// This is the interval between StartFillingBar ticks, not the total time. Each tick adds
    /// 0.005, so a full bar takes about 200 ticks after the first one; at 0.05 that is about 10
    /// seconds.
    /// </summary>
    public float timeToCompleteRubbing;

    public Transform parentTransform;

	private bool isSoap,isShower,isScissor,isTowel,isMaskBrush,isMaskTowel,isTouizer,isFaceWash;



    // Use this for initialization
    void Start()
    {
        isBarComplte = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Looked up by tag every frame. OnDrag relies on myCanvas having been set here, and each
        // lookup assumes an object with that tag exists.
        myCanvas = GameObject.FindGameObjectWithTag("Canvas").GetComponent<Canvas>();
		container=GameObject.FindGameObjectWithTag("Container").gameObject;
		bg = GameObject.FindGameObjectWithTag("bg").gameObject;
    }

#region IPointerClickHandler implementation

    public void OnPointerClick(PointerEventData eventData)
    {
        // A click in DragSubMenuAppear mode, with a sub-item holder assigned, disables this Button
        // and this component, so the item stops reacting.
        if (actionOnItem == ActionOnItem.DragSubMenuAppear && subItemHolder != null)
        {
            GetComponent<Button>().interactable = false;
            gameObject.GetComponent<InteractableItem>().enabled = false;
        }

    }

	#endregion

    #region IBeginDragHandler implementation
    public void OnBeginDrag(PointerEventData eventData)
    {
        // Dragging is ignored for sub-menu items and once isItemInstantiated is set after a
        // completed bar.
        if (isItemInstantiated==false && actionOnItem != ActionOnItem.DragSubMenuAppear)
        {
            startPosition = GetComponent<RectTransform>().localPosition;
			if (transform.name == "WaterShower") {
				// For WaterShower and Towel, the first child is an effect object that is shown
				// only during the drag; OnEndDrag hides it again.
				gameObject.transform.GetChild (0).gameObject.SetActive(true);
			}
			if (transform.name == "Towel") {
				gameObject.transform.GetChild (0).gameObject.SetActive(true);
			}
			if (transform.name == "Scissor" || transform.name == "Scissor2") {
				// The scissor animation is started and set to loop for the whole drag; OnEndDrag
				// turns the looping off and restores the sprite.
				transform.GetComponent<SpriteAnimation> ().animateSpriteFunc ();
				transform.GetComponent<SpriteAnimation> ().isLoop = true;
				transform.GetComponent<SpriteAnimation>().enabled=true;
				transform.GetComponent<Image>().sprite=dragSprite;
				transform.GetComponent<Image> ().SetNativeSize ();
			}

			if (transform.name == "Soap") 
			{
				// Turns off the iTween component on the object named Soap when a drag starts.
				GameObject.Find("Soap").GetComponent<iTween>().enabled=false;
			}
			if (transform.name == "MaskBrush") 
			{
				transform.GetComponent<Image>().sprite=dragSprite;
				transform.GetComponent<Image> ().SetNativeSize ();
			}
			if (transform.name == "Touiser") 
			{
				transform.GetComponent<Image>().sprite=dragSprite;
				transform.GetComponent<Image> ().SetNativeSize ();
			}
			if (transform.name == "CuttonBud") 
			{
				transform.GetComponent<Image>().sprite=dragSprite;
				transform.GetComponent<Image> ().SetNativeSize ();
			}
			if (transform.name == "HairPlucker") 
			{
				transform.GetComponent<SpriteAnimation> ().isLoop = false;
				transform.GetComponent<Image>().sprite=dragSprite;
				transform.GetComponent<Image> ().SetNativeSize ();
			}
			if (transform.name == "DarkRemover") 
			{
				transform.GetComponent<Image>().sprite=dragSprite;
				transform.GetComponent<Image> ().SetNativeSize ();
			}
			if (transform.name == "PaintBrush") 
			{
				transform.GetComponent<Image>().sprite=dragSprite;
				transform.GetComponent<Image> ().SetNativeSize ();
			}
			if (transform.name == "MaskBrush") 
			{
			}
			if (transform.name == "FaceWasher") 
			{
			}
			if (transform.name == "Cube1" || transform.name == "Cube2"||transform.name == "Cube3" || transform.name == "Cube4"||transform.name == "Cube5"
				||transform.name == "Cube6" || transform.name == "Cube7"||transform.name == "Cube8") {
				transform.GetComponent<Image>().sprite=dragSprite;
				transform.GetComponent<Image> ().SetNativeSize ();
			}

			if (transform.name == "MaskTowel") 
			{
				GameObject.Find("MaskTowel").GetComponent<iTween>().enabled=false;
				// Removing the mask towel also starts the two-step removal of the Cucumbers
				// object.
				StartCoroutine(DisableCucumber());
			}
        }
    }
		IEnumerator DisableCucumber()
	{
				// The waits put one second between the start of the drag and the reverse
				// transition, and another second before Cucumbers is hidden. The null-conditional
				// calls skip a step when no active object named Cucumbers is found.
				yield return new WaitForSeconds(1);
				GameObject.Find("Cucumbers")?.GetComponent<TransitionMove>().playReverse();
				yield return new WaitForSeconds(1);
				GameObject.Find("Cucumbers")?.gameObject.SetActive(false);
	}

        #endregion

        #region IDragHandler implementation

        public void OnDrag(PointerEventData eventData)
    {
        if (isItemInstantiated==false && actionOnItem != ActionOnItem.DragSubMenuAppear)
        {
            // Converts the mouse position into canvas-local coordinates through the canvas camera,
            // then back to world space, so the item follows the pointer in any canvas render mode
            // that has a world camera.
            RectTransformUtility.ScreenPointToLocalPointInRectangle((RectTransform)myCanvas.transform, Input.mousePosition, myCanvas.worldCamera, out pos);
            transform.position = myCanvas.transform.TransformPoint(pos);
            // Sets the item to opaque white during the drag.
            gameObject.GetComponent<Image>().color = new Color32(255, 255, 255, 255);

        }


		// Sounds play only while the shared one-shot source is idle, so a sound restarts each time
		// its previous clip ends during the drag; the else-if chain picks at most one sound per
		// call.
		if (transform.name == "Towel" && isTowel==false && SoundManager.Instance.oneshot.isPlaying==false) 
		{
			SoundManager.Instance.HairDryerfunc();
		}
		else if (transform.name == "WaterShower" && isShower==false && SoundManager.Instance.oneshot.isPlaying==false) 
		{
			SoundManager.Instance.Water_Spray();
		}
		else if (transform.name == "Scissor" && isScissor==false&& SoundManager.Instance.oneshot.isPlaying==false) 
		{
			SoundManager.Instance.ScissorMoveFunc();
		}
		else if (transform.name == "FaceWasher" && isFaceWash==false&& SoundManager.Instance.oneshot.isPlaying==false) 
		{
			SoundManager.Instance.Mask_Rub();
		}
		
    }

    #endregion

    #region IEndDragHandler implementation

    public void OnEndDrag(PointerEventData eventData)
    {
		// Any drag sound is cut off at release. The second Stop below runs only if something is
		// still playing after this.
		SoundManager.Instance.oneshot.Stop ();
		if (transform.name == "WaterShower" ) {
			GameObject.Find ("WaterShower").gameObject.transform.GetChild (0).gameObject.SetActive(false);
		}
		if (transform.name == "Towel" ) {
			gameObject.transform.GetChild (0).gameObject.SetActive(false);
		}
		if (SoundManager.Instance.oneshot.isPlaying) {
			SoundManager.Instance.oneshot.Stop ();
		}
		// Five pimples removed with the tweezers finishes that stage: the splash colliders are
		// turned on for the cotton step, the Touizermain panel hides, Cottonmain slides in, and
		// the counter goes back to 0.
		if (transform.name == "Touiser"  && GameManager.Instance.pimplecount>=5 ) 
		{
			
			for (int i = 0; i < SoapSpaScript.instance.splashsColider.Length; i++) {
				SoapSpaScript.instance.splashsColider[i].gameObject.GetComponent<BoxCollider2D> ().enabled = true;

			}
			SoundManager.Instance.Sparkle_Click ();
			GameObject.Find ("Touizermain").gameObject.SetActive (false);
			GameObject.Find ("Cottonmain").gameObject.GetComponent<TransitionMove> ().playForward (); 
			GameManager.Instance.pimplecount = 0;
		}
		if (transform.name == "Scissor" || transform.name == "Scissor2") 
		{
			// Hides the haircut overlay that OnTriggerStay2D shows while the scissor touches the
			// hair.
			SoapSpaScript.instance.haircutes.gameObject.SetActive (false);

			transform.GetComponent<SpriteAnimation> ().isLoop = false;
			transform.GetComponent<Image>().sprite=orignalSprite;
			transform.GetComponent<Image> ().SetNativeSize ();
		}

		if (transform.name == "CuttonBud")
		{
			// Five splashes cleared with the cotton bud hand over to the dark-circle remover
			// panel.
			if (GameManager.Instance.splashcount >= 5)
			{
				GameObject.Find ("Cottonmain").gameObject.SetActive(false);
				SoundManager.Instance.Sparkle_Click ();
				GameObject.Find ("DarkRemovermain").gameObject.GetComponent<TransitionMove> ().playForward(); 
			}
		}
		// In SOAPMODE, the next button appears once at least two cube drops have been counted in
		// OnTriggerEnter2D.
		if (GameManager.Instance.cubeCount >= 2 && GameManager.Instance.currentState == GameManager.GameState.SOAPMODE)
		{
			SoundManager.Instance.Sparkle_Click ();
			SoapSpaScript.instance.nextBtn.SetActive (true);

		}
		if (GameManager.Instance.cubeCount >= 4 && GameManager.Instance.currentState == GameManager.GameState.SOAPMODE)
		{
			SoundManager.Instance.Sparkle_Click ();
			SoapSpaScript.instance.nextBtn.SetActive (true);

		}

		if (transform.name == "DarkRemover") {
			// Two dark circles treated move the flow on to the mask panel.
			if (GameManager.Instance.darkcircle >= 2) {
				GameObject.Find ("DarkRemovermain").gameObject.SetActive(false);
				GameObject.Find ("Maskmain").gameObject.GetComponent<TransitionMove> ().playForward(); 
				SoundManager.Instance.Sparkle_Click ();
			}
		}
		if (transform.name == "Touiser") {
			
			transform.GetComponent<Image>().sprite=orignalSprite;
			transform.GetComponent<Image> ().SetNativeSize ();
		}
		if (transform.name == "MaskBrush") {

			transform.GetComponent<Image>().sprite=orignalSprite;
			transform.GetComponent<Image> ().SetNativeSize ();
		}
		if (transform.name == "PaintBrush") {

			transform.GetComponent<Image>().sprite=orignalSprite;
			transform.GetComponent<Image> ().SetNativeSize ();
		}
		if (transform.name == "CuttonBud") {

			transform.GetComponent<Image>().sprite=orignalSprite;
			transform.GetComponent<Image> ().SetNativeSize ();
		}
		if (transform.name == "HairPlucker") 
		{
			// The plucker's animation loops again while the item is idle; OnBeginDrag turned
			// looping off for the drag.
			transform.GetComponent<SpriteAnimation> ().isLoop = true;
			transform.GetComponent<SpriteAnimation>().enabled=true;
			transform.GetComponent<Image>().sprite=orignalSprite;
			transform.GetComponent<Image> ().SetNativeSize ();

		}
		if (transform.name == "DarkRemover") {

			transform.GetComponent<Image>().sprite=orignalSprite;
			transform.GetComponent<Image> ().SetNativeSize ();
		}
		if (transform.name == "MaskBrush") 
		{
		}

        // Sub-menu items are never moved by OnDrag, so only the other modes snap back to
        // startPosition.
        if (actionOnItem != ActionOnItem.DragSubMenuAppear)
        {
            GetComponent<RectTransform>().localPosition = startPosition;

			// Four plucked eyebrow hairs play the sparkle sound when the plucker is released.
			if (transform.name == "HairPlucker" && GameManager.Instance.eyehaircount>=4 ) 
			{
				SoundManager.Instance.Sparkle_Click ();
			}
			if (transform.name == "Touiser"  && GameManager.Instance.pimplecount>=5 ) 
			{
				for (int i = 0; i < SoapSpaScript.instance.splashsColider.Length; i++) {
					SoapSpaScript.instance.splashsColider[i].gameObject.GetComponent<BoxCollider2D> ().enabled = true;
				}
				GameObject.Find ("Touizermain").gameObject.SetActive (false);
				GameObject.Find ("Cottonmain").gameObject.GetComponent<TransitionMove> ().playForward ();
				GameManager.Instance.pimplecount = 0;
				SoundManager.Instance.Sparkle_Click ();
			}
         
        }


    }

#endregion

#region Collision detection for drag-n-drop type scenario


    /// <summary>
    /// Runs on first contact. It reveals blush images for DragDrop items and, when the item touches
    /// its drop base, applies the tool's effect and increments the matching GameManager counter.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {

        if (actionOnItem == ActionOnItem.DragRubExit)
        {
        }
        if (other.gameObject.name == itemDropBase.name)
        {

        }

        if (other.gameObject.tag == "Left" && actionOnItem == ActionOnItem.DragDrop)
        {
			other.GetComponent<Image>().enabled=true;
        }
		if (other.gameObject.tag == "Right" && actionOnItem == ActionOnItem.DragDrop)
		{
			// The right-side blush sprite is indexed by the saved Blush choice; PlayerPrefs.GetInt
			// returns 0 when the key is unset, so the first sprite is used then.
			other.gameObject.GetComponent<Image> ().sprite = MakeUpScript.instance.BlushRight [PlayerPrefs.GetInt ("Blush")];
			other.GetComponent<Image>().enabled=true;
		}

        // Most branches below disable the target's BoxCollider2D, or deactivate the target, so
        // that each spot is counted only once toward the thresholds checked in OnEndDrag.
        if (other.gameObject.name == itemDropBase.name && actionOnItem == ActionOnItem.DragDrop)
        {
			if (transform.name == "HairPlucker")
			{
				
				other.gameObject.GetComponent<BoxCollider2D> ().enabled = false;
				GameManager.Instance.eyehaircount++;
				// Giving the plucked hair a gravity scale of 2 makes its Rigidbody2D fall away
				// from the face.
				other.GetComponent<Rigidbody2D>().gravityScale=2;
				SoundManager.Instance.Hair_Pluck ();

			}
			if (transform.name == "Touiser") 
			{
				other.gameObject.GetComponent<BoxCollider2D> ().enabled =false;

				GameManager.Instance.pimplecount++;
				// The removed pimple's image is replaced with the first splash sprite; that splash
				// is what the cotton bud later clears.
				other.gameObject.GetComponent<Image> ().sprite = SoapSpaScript.instance.splashs [0];
				SoundManager.Instance.Pimple_Remove ();
			}
			if (transform.name == "PaintBrush") 
			{
				SoapSpaScript.instance.afterpainbrushColide();
				print("PaintCollider");
			}
			if (transform.name == "DarkRemover") 
			{
				other.GetComponent<TransitionScale>().playForward();
				other.gameObject.GetComponent<BoxCollider2D> ().enabled =false;
				GameManager.Instance.darkcircle++;
				SoundManager.Instance.Pimple_Remove ();
			}
			if (transform.name == "CuttonBud") 
			{
				SoundManager.Instance.Pimple_Remove ();
				// Deactivating the splash removes it and stops any further contact with it, so
				// each splash adds one to splashcount.
				other.gameObject.SetActive(false);
				GameManager.Instance.splashcount++;
				print("Cotton"+GameManager.Instance.pimplecount);
						
			}
			// All eight cube names share one branch that counts a drop and disables the target's
			// collider.
			if (transform.name == "Cube1" || transform.name == "Cube2"||transform.name == "Cube3" || transform.name == "Cube4"||transform.name == "Cube5"
				||transform.name == "Cube6" || transform.name == "Cube7"||transform.name == "Cube8") 
			{
				other.gameObject.GetComponent<BoxCollider2D> ().enabled = false;
				GameManager.Instance.cubeCount++;
			}
        }

		if (transform.name == "Soap"  && isSoap==false &&SoundManager.Instance.oneshot.isPlaying==false) 
		{
		}
		if (transform.name == "MaskTowel" && isMaskTowel==false && SoundManager.Instance.oneshot.isPlaying==false) 
		{
		}

		// The mask brush starts its rub sound on entry, but only while the shared source is idle.
		if (transform.name == "MaskBrush"  && isMaskBrush==false &&SoundManager.Instance.oneshot.isPlaying==false) 
		{
			SoundManager.Instance.Mask_Rub ();

		}
    }

    /// <summary>
    /// While the item stays on the rub target, each callback shifts image alphas by 0.005. For
    /// example, a layer going from 0 to 1 needs 200 callbacks, and one going from 1 to 0 fades in
    /// the same number.
    /// </summary>
    void OnTriggerStay2D(Collider2D other)
    {
        if (other.name == itemToRub.name && actionOnItem == ActionOnItem.DragRubExit)
        {
            // The bar fill runs on one timer at the timeToCompleteRubbing interval, started at the
            // first step of contact, separate from the per-step alpha changes below.
            if (!isRubbing)
            {
                isRubbing = true;
                // Starts at once with no delay; the first tick only activates barFiller, so
                // filling begins on the second tick.
                InvokeRepeating("StartFillingBar", 0.0f, timeToCompleteRubbing);
            }

			if (transform.name == "Soap") 
			{
				Color myColor = other.gameObject.GetComponent<Image> ().color;
				myColor.a += 0.005f;
				other.gameObject.GetComponent<Image> ().color = myColor;
			}
				if (transform.name == "WaterShower") 
			{
				print ("Shower");
				// The shower fades the HairBubble image out while fading the touched image in, so
				// the bubbles seem to wash away into that layer.
				Color myColor = GameObject.Find ("HairBubble").gameObject.GetComponent<Image> ().color;
				myColor.a -= 0.005f;
				GameObject.Find ("HairBubble").gameObject.GetComponent<Image> ().color = myColor;

				Color myColore = other.gameObject.GetComponent<Image> ().color;
				myColore.a += 0.005f;
				other.gameObject.GetComponent<Image> ().color = myColore;
			}
			if (transform.name == "PaintBrush") 
			{
				// The dyed-hair layer is turned on and fades in while the current hair image fades
				// out.
				SoapSpaScript.instance.dyeHairChange.SetActive(true);
				Color myColor = SoapSpaScript.instance.hairchanage.gameObject.GetComponent<Image> ().color;
				myColor.a -= 0.005f;
				SoapSpaScript.instance.hairchanage.gameObject.GetComponent<Image> ().color = myColor;

				Color myColore = SoapSpaScript.instance.dyeHairChange.GetComponent<Image> ().color;
				myColore.a += 0.005f;
				SoapSpaScript.instance.dyeHairChange.GetComponent<Image> ().color = myColore;
				print("PaintCollider");
			}
			if (transform.name == "Scissor" ) 
			{
				
				print ("Scissor");
				// Shows the haircut overlay and cross-fades MainHair out while the touched image
				// fades in.
				SoapSpaScript.instance.haircutes.gameObject.SetActive (true);
				Color myColor = GameObject.Find ("MainHair").gameObject.GetComponent<Image> ().color;
				myColor.a -= 0.005f;
				GameObject.Find ("MainHair").gameObject.GetComponent<Image> ().color = myColor;

				Color myColore = other.gameObject.GetComponent<Image> ().color;
				myColore.a += 0.005f;
				other.gameObject.GetComponent<Image> ().color = myColore;
			}
			if (transform.name == "Towel" ) 
		{
			print ("Shower");

			Color myColore = other.gameObject.GetComponent<Image> ().color;
			// The towel calls the wet-hair callback on every contact step, and the touched image
			// loses 0.005 alpha each time.
			SoapSpaScript.instance.WetHairShowCallBack ();
			myColore.a -= 0.005f;
			other.gameObject.GetComponent<Image> ().color = myColore;
		}
			if (transform.name == "MaskBrush") 
			{
				Color myColore = other.gameObject.GetComponent<Image> ().color;
				myColore.a += 0.005f;
				other.gameObject.GetComponent<Image> ().color = myColore;
			}
			if (transform.name == "FaceWasher") 
			{
				Color myColore = other.gameObject.GetComponent<Image> ().color;
				myColore.a += 0.005f;
				other.gameObject.GetComponent<Image> ().color = myColore;
			
				// Washing the face hides the fourth child of the cream object.
				SoapSpaScript.instance.cream.transform.GetChild(3).gameObject.SetActive (false);
			}
			if (transform.name == "MaskTowel") 
			{
				Color myColore = other.gameObject.GetComponent<Image> ().color;
				myColore.a -= 0.005f;
				other.gameObject.GetComponent<Image> ().color = myColore;
			}

        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        // Leaving the rub target stops the bar timer but keeps the current fillAmount, so the next
        // contact continues from where it stopped.
        if (other.name == itemToRub.name && actionOnItem == ActionOnItem.DragRubExit)
        {
            isRubbing = false;
            CancelInvoke("StartFillingBar");
        }
    }

    /// <summary>
    /// Repeating tick driven by InvokeRepeating. An inactive bar is activated and no progress is
    /// added on that tick. Once the bar is full, the item's collider is disabled so no more rub
    /// events arrive, the timer is cancelled, and two calls are scheduled.
    /// </summary>
    void StartFillingBar()
    {
        if (!barFiller.activeInHierarchy)
        {
            barFiller.SetActive(true);
            return;
        }
        barFiller.transform.GetChild(0).GetComponent<Image>().fillAmount += 0.005f;
        if (barFiller.transform.GetChild(0).GetComponent<Image>().fillAmount >= 1f)
        {
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            // ResetBarFiller runs at 0.2 seconds and sets isItemInstantiated to true, before
            // AfterBarFill at 0.5 seconds. So the false written in AfterBarFill for PaintBrush and
            // Scissor2 is the value that remains.
            Invoke("AfterBarFill", 0.5f);
            CancelInvoke("StartFillingBar");
            Invoke("ResetBarFiller", 0.2f);

        }
    }

    /// <summary>
    /// Runs once per completed bar and performs the finishing step of the tool that filled it,
    /// found by its name.
    /// </summary>
    void AfterBarFill()
    {
		if (transform.name == "Soap") 
		{
		}
		if(transform.name=="PaintBrush")
		{
			SoapSpaScript.instance.afterpainbrushColide();

			GameObject.Find ("PaintBrush").SetActive(false);
			barFiller.SetActive (false);
			isItemInstantiated=false;
		}
		if (transform.name == "Scissor" ) 
		{
			

			SoapSpaScript.instance.haircutes.gameObject.SetActive (false);
			// Pushes the Story2 menu only if the game is not already in that state, so it is not
			// pushed twice.
			if (GameManager.Instance.currentState != GameManager.GameState.Story2) {
				MenuManager.Instance.PushMenu (GameManager.GameState.Story2);
			}
			// The saved HairType picks which child of HairDye is shown. Types 0 and 1 only touch
			// children 0 to 2, and types 2 to 4 also touch children 3 and 4; any other value
			// leaves every child as it was.
			if (PlayerPrefs.GetInt ("HairType") == 0) 
			{
				GameObject.Find ("HairDye").transform.GetChild (0).gameObject.SetActive(true);
				GameObject.Find ("HairDye").transform.GetChild (1).gameObject.SetActive(false);
				GameObject.Find ("HairDye").transform.GetChild (2).gameObject.SetActive(false);
			}
			if (PlayerPrefs.GetInt ("HairType") == 1) 
			{
				GameObject.Find ("HairDye").transform.GetChild (0).gameObject.SetActive(false);
				GameObject.Find ("HairDye").transform.GetChild (1).gameObject.SetActive(true);
				GameObject.Find ("HairDye").transform.GetChild (2).gameObject.SetActive(false);
			}
			if (PlayerPrefs.GetInt ("HairType") == 2) 
			{
				GameObject.Find ("HairDye").transform.GetChild (0).gameObject.SetActive(false);
				GameObject.Find ("HairDye").transform.GetChild (1).gameObject.SetActive(false);
				GameObject.Find ("HairDye").transform.GetChild (2).gameObject.SetActive(true);
				GameObject.Find ("HairDye").transform.GetChild (3).gameObject.SetActive(false);
				GameObject.Find ("HairDye").transform.GetChild (4).gameObject.SetActive(false);
			}
			if (PlayerPrefs.GetInt ("HairType") == 3) 
			{
				GameObject.Find ("HairDye").transform.GetChild (0).gameObject.SetActive(false);
				GameObject.Find ("HairDye").transform.GetChild (1).gameObject.SetActive(false);
				GameObject.Find ("HairDye").transform.GetChild (2).gameObject.SetActive(false);
				GameObject.Find ("HairDye").transform.GetChild (3).gameObject.SetActive(true);
				GameObject.Find ("HairDye").transform.GetChild (4).gameObject.SetActive(false);
			}
			if (PlayerPrefs.GetInt ("HairType") == 4) 
			{
				GameObject.Find ("HairDye").transform.GetChild (0).gameObject.SetActive(false);
				GameObject.Find ("HairDye").transform.GetChild (1).gameObject.SetActive(false);
				GameObject.Find ("HairDye").transform.GetChild (2).gameObject.SetActive(false);
				GameObject.Find ("HairDye").transform.GetChild (3).gameObject.SetActive(false);
				GameObject.Find ("HairDye").transform.GetChild (4).gameObject.SetActive(true);
			}

			GameObject.Find ("HairDye").GetComponent<TransitionMove>().playForward ();
			GameObject.Find ("HairPlucker").gameObject.SetActive (false);

			// Turns the scissor's collider back on, after the bar-full step disabled it, so it can
			// detect contact again.
			GetComponent<BoxCollider2D> ().enabled = true;
		}
		if (SoundManager.Instance.oneshot.isPlaying) {
			SoundManager.Instance.oneshot.Stop ();
		}
		if(transform.name=="Scissor2")
		{
			isItemInstantiated = false;

		}
		if(transform.name=="WaterShower")
		{
			// Once the shower bar is full, the lip sprites are swapped, the shower panel hides,
			// and the towel is brought in.
			SoapSpaScript.instance.Sadlip.GetComponent<Image> ().sprite = SoapSpaScript.instance.cleanHair;
			GameObject.Find ("WaterShower").GetComponent<TransitionMove>().playReverse ();
			GameObject.Find ("WaterShower").gameObject.SetActive (false);
			SoapSpaScript.instance.defultlip.GetComponent<Image> ().sprite = SoapSpaScript.instance.happyLip;
			GameObject.Find("Towel").GetComponent<TransitionMove>().playForward ();

		}

		if(transform.name=="Towel")
		{
			GameObject.Find ("Towel").GetComponent<TransitionMove>().playReverse ();
			GameObject.Find ("Towel").gameObject.SetActive (false);

			if (GameManager.Instance.currentState != GameManager.GameState.Story2) {
				MenuManager.Instance.PushMenu (GameManager.GameState.Story2);
			}
			// Finishing with the towel ensures the Story2 menu is showing and then moves to the
			// next items.
			SoapSpaScript.instance.OnNextitemsClick ();
		}
		if(transform.name=="MaskBrush")
		{

			GameObject.Find("Maskmain").GetComponent<TransitionMove> ().playReverse ();
			GameObject.Find("Maskmain").gameObject.SetActive (false);
			// Completing the mask hides the mask panel and brings in the circle-mark panel, the
			// step after the dark-circle remover.
			GameObject.Find ("CircleMarkmain").GetComponent<TransitionMove> ().playForward ();
			SoundManager.Instance.Sparkle_Click ();


		}
		if(transform.name=="FaceWasher")
		{
			SoapSpaScript.instance.ShowerShow ();
			GameManager.Instance.startParticle.SetActive (true);
		}
		if(transform.name=="MaskTowel")
		{
			GameObject.Find("MaskTowel").GetComponent<TransitionMove> ().playReverse ();
			GameObject.Find("MaskTowel").gameObject.SetActive (false);
			// The mask towel is the last tool in this group, so finishing it shows the assigned
			// NextButton.
			NextButton.SetActive (true);

		}
    }

    /// <summary>
    /// A faster form of StartFillingBar that adds 0.3 per tick. After the activation tick, the fill
    /// goes 0.3, 0.6, 0.9, then about 1.2, which the Image caps at 1, so the bar is full on the
    /// fourth tick.
    /// </summary>
    void BarFillFast()
    {
        if (!barFiller.activeInHierarchy)
        {
            barFiller.SetActive(true);
            return;
        }
        barFiller.transform.GetChild(0).GetComponent<Image>().fillAmount += 0.3f;
        if (barFiller.transform.GetChild(0).GetComponent<Image>().fillAmount >= 1f)
        {
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            Invoke("AfterFastBarFill", 0.5f);
            CancelInvoke("BarFillFast");
            Invoke("ResetBarFiller", 0.2f);

        }
    }

    void AfterFastBarFill()
    {
		if(transform.name=="FaceWasher")
		{
		}
		if(transform.name=="MaskBrush")
		{
		}
    }
    /// <summary>
    /// Empties and hides the bar so the next fill starts from 0 with an activation tick. It also
    /// sets isItemInstantiated to true, which blocks further drags unless AfterBarFill clears it.
    /// </summary>
    void ResetBarFiller()
    {
		isItemInstantiated = true;
        barFiller.transform.GetChild(0).GetComponent<Image>().fillAmount = 0f;
        barFiller.SetActive(false);
    }



#endregion
}
