// The start: does the engine's part for the makeover screen (the objects a scene would hold, the
// frame loop and the pointer), then runs the commands read from standard input, one a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Keeps the canvas and the progress bar in static fields shared by Build and the commands, so
/// Build has to run before Run; a second Build drops the old objects and fills both fields again.
/// </summary>
public static class Makeover
{
    /// <summary>
    /// Short names for the two actions that most tools in Build are given.
    /// </summary>
    private const InteractableItem.ActionOnItem Drop = InteractableItem.ActionOnItem.DragDrop;
    private const InteractableItem.ActionOnItem Rub = InteractableItem.ActionOnItem.DragRubExit;
    /// <summary>
    /// Parent for every object Add makes. It is null while the canvas itself is being added, so the
    /// canvas is the one object without a parent.
    /// </summary>
    private static Transform canvas;
    /// <summary>
    /// Inactive progress bar. Tool hands it to every tool as its bar filler, and its child Fill
    /// starts at a fill of 0.
    /// </summary>
    private static GameObject bar;

    /// <summary>
    /// Prints the status once after building, then one reply for each input line until input ends.
    /// </summary>
    public static void Main()
    {
        Build();
        Console.WriteLine(Status());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Run(line));
        }
    }

    /// <summary>Lays out a fresh makeover screen and runs its first frame.</summary>
    public static void Build()
    {
        // Float parsing in Number and the formatting in Describe then use '.' on any machine, so
        // "wait 0.5" reads the same everywhere.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Clears the objects, timers, contacts and saved ints left by any earlier Build, and sets
        // the clock back to 0.
        EngineLoop.Reset();
        // Without this, a second Build would parent the new canvas to the previous canvas, because
        // Add parents to whatever is stored here.
        canvas = null;
        GameObject canvasObject = Add("Canvas", 0, 0);
        // These tags let FindGameObjectWithTag reach these objects, and that call sees active
        // objects only.
        canvasObject.tag = "Canvas";
        canvasObject.AddComponent<Canvas>();
        canvas = canvasObject.transform;
        Add("Container", 0, 0).tag = "Container";
        Add("bg", 0, 0).tag = "bg";
        bar = Add("Bar", 0, 300, null, false);
        // The bar's child Fill sits at the bar's own position and shows no fill at the start.
        Add("Fill", 0, 0, bar.transform).GetComponent<Image>().fillAmount = 0;

        GameObject game = Add("Game", 0, 0);
        // AddComponent runs Awake at once, so GameManager.Instance, which Status reads, is set
        // from this line onward.
        game.AddComponent<GameManager>().startParticle = Add("Particles", 0, 300, null, false);
        SoundManager sound = game.AddComponent<SoundManager>();
        // The source and clips are set after AddComponent has already run Awake, so Awake must not
        // need them.
        sound.oneshot = game.AddComponent<AudioSource>();
        sound.hairDryer = new AudioClip("HairDryer", 1);
        sound.waterSpray = new AudioClip("WaterSpray", 1);
        sound.scissorMove = new AudioClip("ScissorMove", 0.5f);
        sound.maskRub = new AudioClip("MaskRub", 1);
        sound.sparkleClick = new AudioClip("SparkleClick", 0.5f);
        sound.hairPluck = new AudioClip("HairPluck", 0.3f);
        sound.pimpleRemove = new AudioClip("PimpleRemove", 0.3f);
        // The screens follow the order of GameState: index 0 (SoapScreen) is active and index 1
        // (Story2Screen) is not, which is the state PushMenu(SOAPMODE) would give.
        game.AddComponent<MenuManager>().screens = new[] { Add("SoapScreen", 0, 0), Add("Story2Screen", 0, 0, null, false) };
        game.AddComponent<MakeUpScript>().BlushRight = new[] { new Sprite("Blush0"), new Sprite("Blush1"), new Sprite("Blush2") };
        SoapSpaScript spa = game.AddComponent<SoapSpaScript>();

        // The face: every target has its own place, so no two colliders touch at rest.
        spa.splashsColider = Enumerable.Range(0, 5).Select(i => Target("Pimple", -200 + 100 * i, 200)).ToArray();
        // Pimples sit at x = -200, -100, 0, 100 and 200 on y = 200. Centres 100 apart are well
        // beyond the 40 that two 40 by 40 boxes need to overlap.
        spa.splashs = new[] { new Sprite("Splash") };
        GameObject[] circles = Enumerable.Range(0, 2).Select(i => Target("DarkCircle", -200 + 100 * i, 100)).ToArray();
        foreach (GameObject circle in circles)
        {
            TransitionScale scale = circle.AddComponent<TransitionScale>();
            scale.startScale = new Vector3(1, 1, 1);
            // endScale is left at (0, 0, 0), so playing this shrinks a circle from full size to
            // nothing in 0.5 s.
            scale.duration = 0.5f;
        }
        // Eye hairs sit at x = 0 to 300 on y = 100, clear of the dark circles at x = -200 and -100
        // on the same row.
        GameObject[] eyeHairs = Enumerable.Range(0, 4).Select(i => Target("EyeHair", 100 * i, 100)).ToArray();
        foreach (GameObject eyeHair in eyeHairs) eyeHair.AddComponent<Rigidbody2D>().gravityScale = 0;
        GameObject left = Target("LeftCheek", -200, 0), right = Target("RightCheek", -100, 0);
        left.tag = "Left";
        right.tag = "Right";
        // Both cheeks stay as targets with their colliders on, but their images start hidden.
        left.GetComponent<Image>().enabled = right.GetComponent<Image>().enabled = false;
        // Cube bases sit at x = 0 to 300 on y = 0, next to the cheeks at -200 and -100. Each one
        // pairs with the cube of the same index in the loop further down.
        GameObject[] cubeBases = Enumerable.Range(0, 4).Select(i => Target("CubeBase", 100 * i, 0)).ToArray();
        // Every layer sits on y = -100, 100 apart: foam at -300, clean face -200, wet hair -100,
        // short hair 0, then the hair-colour target at 100 and the mask at 200.
        GameObject foam = Layer("Foam", -300), cleanFace = Layer("CleanFace", -200), wet = Layer("WetHair", -100);
        GameObject shortHair = Layer("ShortHair", 0), mask = Layer("Mask", 200);
        spa.hairchanage = Target("HairColour", 100, -100);
        spa.dyeHairChange = Add("DyedHair", 100, -200, null, false);
        // The dyed hair starts inactive and fully transparent. afterpainbrushColide turns it on
        // and sets its alpha to 1.
        spa.dyeHairChange.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        spa.cream = Add("Cream", -200, -200);
        // The four creams are children placed at the cream's own position, so their world position
        // is (-200, -200).
        for (int i = 0; i < 4; i++) Add("Cream" + i, 0, 0, spa.cream.transform);
        Add("HairBubble", -100, -200);
        Add("MainHair", 0, -200);
        spa.haircutes = Add("HairCuts", 0, -250, null, false);
        spa.wetHair = Add("DriedHair", -100, -250, null, false);
        spa.Sadlip = Add("Sadlip", 300, 100);
        spa.defultlip = Add("Lip", 300, 0);
        spa.cleanHair = new Sprite("CleanHair");
        spa.happyLip = new Sprite("HappyLip");

        // The tools: those shown later wait off-screen, apart from each other.
        Tool("Touiser", 0, 0, Drop, spa.splashsColider[0], Add("Touizermain", -400, -300).transform);
        Tool("CuttonBud", 0, 0, Drop, spa.splashsColider[0], Panel("Cottonmain", 300));
        Tool("DarkRemover", 0, 0, Drop, circles[0], Panel("DarkRemovermain", 200));
        // The hair plucker's animation loops and is enabled from the start.
        Animated(Tool("HairPlucker", -300, -300, Drop, eyeHairs[0]), true);
        Tool("Blush", -200, -300, Drop, left);
        // Cube1 to Cube4 sit at x = -100, 0, 100 and 200 on y = -350. Cube1 drops onto
        // cubeBases[0], and so on up to Cube4 onto cubeBases[3].
        for (int i = 0; i < 4; i++) Tool("Cube" + (i + 1), -100 + 100 * i, -350, Drop, cubeBases[i]);
        Tool("Soap", 300, -300, Rub, foam).gameObject.AddComponent<iTween>();
        Tool("FaceWasher", 400, -300, Rub, cleanFace);
        // Waits at (1000, -100) and slides to (300, -400) when ShowerShow plays its move forward.
        spa.waterShower = Slide(Tool("WaterShower", 1000, -100, Rub, wet).gameObject, 300, -400);
        Add("Water", 0, 0, spa.waterShower.transform, false);
        // The towel rubs the same wet-hair layer as the shower. It waits at (1000, -200) and
        // slides to (400, -400), and its inactive child Air moves with it.
        Add("Air", 0, 0, Slide(Tool("Towel", 1000, -200, Rub, wet).gameObject, 400, -400).transform, false);
        // Both scissors' animations start disabled and do not loop, so they stay still until
        // something enables them.
        Animated(Tool("Scissor", -300, -400, Rub, shortHair), false);
        Animated(Tool("Scissor2", -200, -400, Rub, shortHair), false);
        Tool("PaintBrush", -100, -400, Rub, spa.hairchanage);
        Tool("MaskBrush", 0, 0, Rub, mask, Panel("Maskmain", 100));
        Transform circleMark = Panel("CircleMarkmain", 0);
        InteractableItem maskTowel = Tool("MaskTowel", 0, 0, Rub, mask, circleMark);
        maskTowel.gameObject.AddComponent<iTween>();
        // The mask towel sits at world (1000, 0) inside the circle-mark panel, and its own slide
        // moves it from local (0, 0) to (0, 100).
        Slide(maskTowel.gameObject, 0, 100);
        // The same inactive button object is both the spa's next button and the mask towel's
        // NextButton.
        spa.nextBtn = maskTowel.NextButton = Add("NextButton", 500, -500, null, false);
        // Slide records (100, 0) as the start, and the start is then overwritten, so playing
        // forward moves the cucumbers from local (100, 300) down to (100, 0).
        Slide(Add("Cucumbers", 100, 0, circleMark), 100, 0).GetComponent<TransitionMove>().startPosition = new Vector3(100, 300);
        GameObject hairDye = Slide(Add("HairDye", 1000, -400), -400, -500);
        for (int i = 0; i < 5; i++) Add("Dye" + i, 0, 0, hairDye.transform, false);
        // OnNextitemsClick hides the next button and plays this slide from (1000, -300) to (0,
        // -500).
        spa.nextItems = Slide(Add("NextItems", 1000, -300), 0, -500);
        InteractableItem withHolder = Tool("Item1", 0, -450, InteractableItem.ActionOnItem.DragSubMenuAppear, foam);
        // Only Item1 gets a sub-item holder, at (0, -550). Item2 has none.
        withHolder.subItemHolder = Add("SubItems", 0, -550);
        withHolder.gameObject.AddComponent<Button>();
        Tool("Item2", 100, -450, InteractableItem.ActionOnItem.DragSubMenuAppear, foam).gameObject.AddComponent<Button>();

        // One frame at time 0.02 runs every active behaviour's Start and first Update, and the
        // first trigger check.
        EngineLoop.Frame();
    }

    /// <summary>
    /// The object is parented before its position is set, so x and y are local to the parent (the
    /// canvas by default). Every object gets an Image whose sprite bears the object's name, which
    /// Describe prints.
    /// </summary>
    private static GameObject Add(string name, float x, float y, Transform parent = null, bool active = true)
    {
        GameObject o = new GameObject(name);
        if (canvas != null) o.transform.SetParent(parent ?? canvas);
        o.transform.localPosition = new Vector3(x, y);
        o.AddComponent<Image>().sprite = new Sprite(name);
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// A 40 by 40 box. Two boxes overlap only when their centres are less than 40 apart on both x
    /// and y.
    /// </summary>
    private static GameObject Target(string name, float x, float y, Transform parent = null)
    {
        GameObject o = Add(name, x, y, parent);
        o.AddComponent<BoxCollider2D>().size = new Vector2(40, 40);
        return o;
    }

    // A layer that a tool rubs in or away, clear at first.
    private static GameObject Layer(string name, float x)
    {
        GameObject o = Target(name, x, -100);
        o.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        return o;
    }

    /// <summary>
    /// Every tool is itself a target with a collider. It gets the same object as both its drop base
    /// and its rub target, and one frame (0.02 s) as its rubbing time.
    /// </summary>
    private static InteractableItem Tool(string name, float x, float y, InteractableItem.ActionOnItem action, GameObject target, Transform parent = null)
    {
        InteractableItem item = Target(name, x, y, parent).AddComponent<InteractableItem>();
        item.actionOnItem = action;
        item.itemDropBase = item.itemToRub = target;
        item.barFiller = bar;
        item.timeToCompleteRubbing = Time.deltaTime;
        item.orignalSprite = item.GetComponent<Image>().sprite;
        item.dragSprite = new Sprite(name + "Drag");
        return item;
    }

    /// <summary>
    /// Only records the move from the current local position to (x, y) over 0.5 s; nothing moves
    /// until playForward is called.
    /// </summary>
    private static GameObject Slide(GameObject o, float x, float y)
    {
        TransitionMove move = o.AddComponent<TransitionMove>();
        move.startPosition = o.transform.localPosition;
        move.endPosition = new Vector3(x, y);
        move.duration = 0.5f;
        return o;
    }

    // A panel that waits off-screen and slides in where the tweezers' panel stands.
    private static Transform Panel(string name, float y) => Slide(Add(name, 1000, y), -400, -300).transform;

    /// <summary>
    /// The frames are the tool's name plus "Open", then its normal sprite. With loop false the
    /// component is also disabled, so it stays idle until something enables it.
    /// </summary>
    private static void Animated(InteractableItem tool, bool loop)
    {
        SpriteAnimation animation = tool.gameObject.AddComponent<SpriteAnimation>();
        animation.frames = new[] { new Sprite(tool.name + "Open"), tool.orignalSprite };
        animation.frameTime = 0.1f;
        animation.isLoop = animation.enabled = loop;
    }

    /// <summary>Every object of that name, active or not; every object for null.</summary>
    public static GameObject[] Named(string name) => GameObject.all.Where(o => name == null || o.name == name).ToArray();

    /// <summary>
    /// The first match in creation order, inactive objects included, unlike GameObject.Find.
    /// </summary>
    public static GameObject Find(string name) => Named(name).FirstOrDefault();

    /// <summary>Runs one command line and returns what it prints.</summary>
    public static string Run(string line)
    {
        // Each command needs its exact word count. Any other count, a bad number or an unknown
        // word falls through to the usage reply.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length == 0 ? "" : words[0];
        if (command == "drag" && (words.Length == 4 || words.Length == 5)) return Drag(words);
        if (command == "click" && words.Length == 2) return Click(words[1]);
        if (command == "wait" && words.Length == 2 && Number(words[1]) is float seconds) { Frames(seconds, null); return Status(); }
        // The value goes to PlayerPrefs, where GetInt reads it back. Only whole numbers are
        // accepted.
        if (command == "set" && words.Length == 3 && int.TryParse(words[2], out int n)) { PlayerPrefs.SetInt(words[1], n); return Status(); }
        // With no name, Show gets null and lists every object.
        if (command == "show" && words.Length <= 2) return Show(words.Length == 2 ? words[1] : null);
        return "unknown command: " + line + " (drag TOOL X Y [SECONDS], click NAME, wait SECONDS, set KEY N, show [NAME])";
    }

    private static string Drag(string[] words)
    {
        // Only the first object of that name is tried. If it has no InteractableItem, the drag is
        // refused even when a later object of that name has one.
        InteractableItem item = Find(words[1])?.GetComponent<InteractableItem>();
        if (item == null) return "no tool named " + words[1];
        if (!(Number(words[2]) is float x && Number(words[3]) is float y && (words.Length == 4 ? Time.deltaTime : Number(words[4])) is float seconds))
            return "drag " + words[1] + ": X, Y and SECONDS are numbers";
        PointerEventData pointer = new PointerEventData();
        // The pointer is moved only after OnBeginDrag, so that call still sees where the previous
        // drag left it.
        if (Live(item)) item.OnBeginDrag(pointer);
        Input.mousePosition = new Vector3(x, y);
        // OnDrag runs before each frame. Live is checked again each time, so an item switched off
        // during the drag stops getting calls.
        Frames(seconds, () => { if (Live(item)) item.OnDrag(pointer); });
        if (Live(item)) item.OnEndDrag(pointer);
        return Status();
    }

    private static string Click(string name)
    {
        InteractableItem item = Find(name)?.GetComponent<InteractableItem>();
        if (item == null) return "nothing to click named " + name;
        if (Live(item)) item.OnPointerClick(new PointerEventData());
        return Status();
    }

    // As the engine's event system does, pointer events reach only an enabled item on an active object.
    private static bool Live(InteractableItem item) => item.enabled && item.gameObject.activeInHierarchy;

    /// <summary>
    /// Frame count is max(1, round(seconds / 0.02)), and Math.Round rounds halves to even: 0.5
    /// gives 25 frames, 0.03 gives 1.5, which rounds to 2, and 0.01 or a negative number gives 1.
    /// </summary>
    private static void Frames(float seconds, Action eachFrame)
    {
        for (int i = Math.Max(1, (int)Math.Round(seconds / Time.deltaTime)); i > 0; i--)
        {
            eachFrame?.Invoke();
            EngineLoop.Frame();
        }
    }

    /// <summary>
    /// Null when the text is not a float. Parsing uses the invariant culture that Build set.
    /// </summary>
    private static float? Number(string text) => float.TryParse(text, out float value) ? value : null;

    private static string Show(string name)
    {
        string[] lines = Named(name).Select(Describe).ToArray();
        return lines.Length == 0 ? "nothing named " + name : string.Join("\n", lines) + "\n" + Status();
    }

    /// <summary>
    /// Every object comes from Add, so each one has an Image. Collider, button, item and body
    /// details appear only when that component exists.
    /// </summary>
    private static string Describe(GameObject o)
    {
        string text = $"{o.name} active={o.activeInHierarchy} pos={o.transform.position} scale={o.transform.localScale}";
        Image image = o.GetComponent<Image>();
        text += $" sprite={image.sprite?.name} alpha={image.color.a:0.###} fill={image.fillAmount:0.###} image={image.enabled}";
        if (o.GetComponent<BoxCollider2D>() is BoxCollider2D box) text += " collider=" + box.enabled;
        if (o.GetComponent<Button>() is Button button) text += " interactable=" + button.interactable;
        if (o.GetComponent<InteractableItem>() is InteractableItem item) text += " item=" + item.enabled;
        if (o.GetComponent<Rigidbody2D>() is Rigidbody2D body) text += " gravity=" + body.gravityScale;
        return text;
    }

    private static string Status()
    {
        // Instance is the GameManager that the last Build added.
        GameManager game = GameManager.Instance;
        return $"state={game.currentState} pimples={game.pimplecount} splashes={game.splashcount} cubes={game.cubeCount} darkcircles={game.darkcircle} eyehairs={game.eyehaircount}";
    }
}
