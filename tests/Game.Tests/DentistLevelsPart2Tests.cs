/*
 * Builds dentist levels 3 to 5 in code and plays them with simulated pointer input and time,
 * checking the results through the game's own scripts. Each test calls Load, which registers a
 * scene builder. The builder clears the shared named and made registries, creates the objects
 * every level shares and runs the level's builder. Level builders describe objects as indented
 * Tree text whose part codes Types and O turn into components and flags. Load then links every
 * still-null public script field to the registered object of the same name. The tests drive tools
 * with Stroke, Drag, Rub and TapSticker and check positions, visibility, Staranimation state and
 * an empty error list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using MobileNativePopups;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Dentist levels 3 to 5 and their mini-games (jobs J18-J24), played through the game's own scripts.
public class DentistLevelsPart2Tests : GameTest
{
    /// <summary>
    /// Maps each object's name, and each alias after '=', to the object. A later object with the
    /// same name replaces the earlier entry, so names such as slot, hand or x0 resolve to the last
    /// one made. The field is static, so it outlives a test; the scene builder in Load clears it
    /// before building. Load's link pass matches script field names against these keys.
    /// </summary>
    static readonly Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();
    /// <summary>
    /// Every object that O and Prefab create during a scene build. Load walks this list to give
    /// each Staranimation a star and to fill Inspector links, and clears it before each build.
    /// </summary>
    static readonly List<GameObject> made = new List<GameObject>();

    /// <summary>
    /// xUnit makes a new instance for each test, so these static resets run before every test
    /// rather than once for the class.
    /// </summary>
    public DentistLevelsPart2Tests()
    {
        // What the game resets when a level is left (LevelCompleteDialogue, HombtnScript).
        Level3.Loaddefaultvalues();
        Level4.Loaddefaultvalues();
        Level9.Loaddefaultvalues();
        ToothPasteMinigame.flagrotatecap = true;
    }

    // Parts: S sprite, B box, A audio, P particles, N animator, I image, E edge, M mask, D DragScript, T a tool
    // (SBAND, Staranimation, star), e a small box behind; then the game's scripts by name, and #tag.
    static Type[] Types(string parts)
    {
        // Only the text before '#' describes components; O reads the tag. words[0] is the
        // part-code word, which also carries O's flag characters, and every later word names a
        // script type.
        string[] words = parts.Split('#')[0].Split(' ');
        Type[] codes = { typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(AudioSource), typeof(ParticleSystem), typeof(Animator), typeof(Image),
            typeof(EdgeCollider2D), typeof(SpriteMask), typeof(DragScript) };
        // A T in the code word adds the Staranimation script; the replacement on the next line
        // supplies T's other parts.
        IEnumerable<string> scripts = words.Skip(1).Concat(words[0].Contains('T') ? new[] { "Staranimation" } : new string[0]);
        // T expands to SBAND and e to one more B, then each character is looked up in "SBAPNIEMD".
        // Characters not found there, such as the flags !, -, 0, / and ~, are dropped. For
        // example, "Se-" becomes "SB-" and gives SpriteRenderer and BoxCollider2D, while "T" gives
        // SpriteRenderer, BoxCollider2D, AudioSource, Animator and DragScript plus Staranimation.
        // A repeated letter, as in "SBBA0" or "AA", adds that component twice. Script names are
        // resolved in the assembly that holds Level3.
        return words[0].Replace("T", "SBAND").Replace('e', 'B').Select(c => "SBAPNIEMD".IndexOf(c)).Where(i => i >= 0).Select(i => codes[i])
            .Concat(scripts.Select(w => typeof(Level3).Assembly.GetType(w))).ToArray();
    }

    // A scene object at (x, y) under its parent, with a placeholder sprite of its name ("name=field" also
    // names the object as the field that links to it). Flags: ! trigger, - sprite hidden, 0 boxes off,
    // / scripts off, ~ inactive.
    static GameObject O(string name, GameObject parent, float x, float y, string parts = "")
    {
        // The first name is both the object's name and its sprite name; every name becomes a
        // registry key.
        string[] names = name.Split('=');
        // Flags come from the first word only, the same word Types reads codes from. 'e' is both a
        // code (an extra box) and a flag (the z and box size below). A parts string that starts
        // with a space has no flags and no codes.
        string flags = parts.Split(' ', '#')[0];
        GameObject go = Make(names[0], Vector3.zero, Types(parts));
        made.Add(go);
        foreach (string n in names)
            named[n] = go;
        // A null parent leaves the object at the scene root. The position is set after parenting,
        // so x and y are relative to the parent.
        go.transform.parent = parent?.transform;
        // A z of 0.5 puts an 'e' box behind the other objects, which sit at z 0.
        go.transform.localPosition = new Vector3(x, y, flags.Contains('e') ? 0.5f : 0);
        // For example, "SBA! Level3#yellowdirt" tags the object yellowdirt; without a '#' the
        // object gets Untagged.
        go.tag = parts.Contains('#') ? parts.Split('#')[1] : "Untagged";
        // Only objects with an S part get a sprite, looked up by the first name. The tests compare
        // these sprites to recognise ingredients, teeth and stickers.
        if (R(go) != null)
        {
            R(go).sprite = UnityHost.Sprite(names[0]);
            R(go).enabled = !flags.Contains('-');
        }
        foreach (Image image in go.GetComponents<Image>())
            image.fillAmount = 0;
        foreach (BoxCollider2D box in go.GetComponents<BoxCollider2D>())
        {
            box.isTrigger = flags.Contains('!');
            box.enabled = !flags.Contains('0');
            // Only 'e' boxes shrink, to 0.2 by 0.2; other boxes keep the size they had when added.
            box.size = flags.Contains('e') ? new Vector2(0.2f, 0.2f) : box.size;
        }
        // '/' disables every MonoBehaviour on the object, including a DragScript or Staranimation
        // added through parts.
        foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
            script.enabled = !flags.Contains('/');
        // '~' builds the object inactive, and GameObject.Find, which F uses, does not return
        // inactive objects.
        go.SetActive(!flags.Contains('~'));
        return go;
    }

    // Objects from lines "name|x|y|parts", each leading space one level deeper; a top line naming an
    // object that is already there goes on under it.
    static void Tree(string lines)
    {
        // parents[d] is the parent for a line at depth d: slot 0 is null, the scene root, and slot
        // d+1 holds the last object made at depth d.
        List<GameObject> parents = new List<GameObject> { null };
        foreach (string line in lines.Split('\n').Where(l => l.Trim() != ""))
        {
            // Depth is the number of leading spaces. A line may be at most one level deeper than
            // the line before it, because parents[depth] must already exist.
            int depth = line.Length - line.TrimStart().Length;
            // Appending "|0|0|" supplies defaults: "tools" splits to tools, 0, 0 and empty parts,
            // while "smoke|0|3.5|" keeps its own x and y and gets empty parts.
            string[] f = (line.Trim() + "|0|0|").Split('|');
            // Drops every entry deeper than this line, so parents[depth] is its parent. For
            // example, after a depth-3 line a depth-1 line keeps only null and the depth-0 object.
            parents.RemoveRange(depth + 1, parents.Count - depth - 1);
            float x = float.Parse(f[1], CultureInfo.InvariantCulture), y = float.Parse(f[2], CultureInfo.InvariantCulture);
            // A top line whose name is already registered reuses that object; this is how each
            // level hangs its tools under the tools object that Load made. The pushed entry
            // becomes the parent of deeper lines that follow.
            parents.Add(depth == 0 && named.ContainsKey(f[0]) ? named[f[0]] : O(f[0], parents[depth], x, y, f[3]));
        }
    }

    /// <summary>
    /// Registers the prefab under its name, so Load's link pass can set script fields named like
    /// it, and adds the part components. Flag characters in parts have no effect here.
    /// </summary>
    static GameObject Prefab(string name, string parts)
    {
        GameObject prefab = named[name] = UnityHost.Prefab(name);
        made.Add(prefab);
        foreach (Type t in Types(parts))
            prefab.AddComponent(t);
        return prefab;
    }

    // Sets a script's fields as the Inspector would: name, value, name, value...
    static T W<T>(T script, params object[] fields)
    {
        // Takes name and value pairs. GetField finds only public fields of the script's runtime
        // type; a missing name returns null and the call fails, and SetValue throws if the value
        // does not fit the field type.
        for (int i = 0; i < fields.Length; i += 2)
            script.GetType().GetField((string)fields[i]).SetValue(script, fields[i + 1]);
        return script;
    }

    // Children that scripts find by name: sprite, sound, particles, animator.
    static GameObject Parts(GameObject go, string parts, params string[] names)
    {
        // Each child is made at the parent's origin with the same parts, and its name is
        // re-registered each time. The parent is returned so the call can nest inside another
        // expression.
        foreach (string name in names)
            O(name, go, 0, 0, parts);
        return go;
    }

    /// <summary>
    /// transform.Find with a plain name searches only the direct children of tools.
    /// </summary>
    static GameObject Bar(string tool) { return named["tools"].transform.Find(tool).gameObject; }

    /// <summary>
    /// Load disables every Staranimation after the build, so an enabled one means the game has
    /// marked that tool's task as done.
    /// </summary>
    static bool Done(GameObject tool) { return tool.GetComponent<Staranimation>().enabled; }

    /// <summary>
    /// A slash path such as "character/brokentooth" walks the hierarchy; inactive objects give
    /// null.
    /// </summary>
    static GameObject F(string path) { return GameObject.Find(path); }

    static GameObject Child(GameObject go, int i = 0) { return go.transform.GetChild(i).gameObject; }

    /// <summary>
    /// Children in sibling order, which is the order their lines or O calls created them.
    /// </summary>
    static List<GameObject> Kids(string name) { return Enumerable.Range(0, named[name].transform.childCount).Select(i => named[name].transform.GetChild(i).gameObject).ToList(); }

    static SpriteRenderer R(GameObject go) { return go.GetComponent<SpriteRenderer>(); }

    static BoxCollider2D Box(GameObject go) { return go.GetComponent<BoxCollider2D>(); }

    static Vector3 P(GameObject go) { return go.transform.position; }

    static void Wait(float seconds) { UnityHost.RunSeconds(seconds); }

    // What every dentist level holds (camera, banner, colliders manager, task counter, tools bar), then the
    // level's own objects; the remaining Inspector links go to the objects named as the fields.
    static void Load(string level, int tasks, Action build)
    {
        // The builder runs when the scene loads, so every object in the level comes from this
        // lambda.
        UnityHost.RegisterScene(level, () =>
        {
            // Clears the static registries that an earlier scene or test left behind.
            named.Clear();
            made.Clear();
            UnityHost.MainCamera();
            Tree(@"
admob-banner_bg|0|4.8|S
collidersmanager|0|0| CollidersManager
taskcompleteparticle|0|0| TaskCompleteParticle
LevelCompletedilogue|0|0|~
tools");
            // Both particle prefabs exist in every level, so script fields with these names get
            // linked.
            Prefab("baloonparticle", "");
            Prefab("starparticle", "");
            build();
            // ToList takes a snapshot first, because O appends each new star to made while the
            // loop runs. Each Staranimation gets an "SA" star child in starobj and starts
            // disabled, which Done relies on.
            foreach (Staranimation s in made.Select(g => g.GetComponent<Staranimation>()).Where(s => s != null).ToList())
                W(s, "starobj", O("star", s.gameObject, 0, 0, "SA")).enabled = false;
            // Runs after the build and the stars, so every level object is registered. Only public
            // fields that are still null are filled, so links set through W, such as starobj, are
            // kept. A GameObject field gets the named object itself; any other field gets the
            // first component on it that fits the field type, or null if none does.
            foreach (MonoBehaviour mb in made.SelectMany(g => g.GetComponents<MonoBehaviour>()))
                foreach (FieldInfo f in mb.GetType().GetFields().Where(f => f.GetValue(mb) == null && named.ContainsKey(f.Name)))
                    f.SetValue(mb, f.FieldType == typeof(GameObject) ? named[f.Name]
                        : named[f.Name].GetComponents<Component>().FirstOrDefault(f.FieldType.IsInstanceOfType));
            // The task count comes from the test: 4 for levels 3 and 4 and the tooth grid, 3 for
            // level 5.
            named["taskcompleteparticle"].GetComponent<TaskCompleteParticle>().targettaskcount = tasks;
            // The manager gets the first box of each tool under tools, in sibling order; a tool
            // without a box gives a null entry.
            named["collidersmanager"].GetComponent<CollidersManager>().toolscollidersArr = Kids("tools").Select(Box).ToList();
        });
        UnityHost.LoadFirstScene(level);
        UnityHost.Step();
    }

    // Presses the tool and brings it (held `lead` up-left of the finger) to each point, staying `hold` seconds.
    static void Stroke(GameObject tool, float hold, float lead, params Vector3[] points)
    {
        // The finger goes to p plus (lead, -lead), so a tool held lead up-left of it lands on p.
        // With lead 0.3 and p at (0, 2), the pointer moves to (0.3, 1.7).
        UnityHost.PointerDown(P(tool));
        foreach (Vector3 p in points)
        {
            UnityHost.PointerMove(p + new Vector3(lead, -lead));
            // With hold 0 the moves run back to back; a hold gives the game time at each point,
            // such as 3.1 s on each gum patch.
            Wait(hold);
        }
        UnityHost.PointerUp();
    }

    static void Drag(GameObject tool, GameObject to, float lead = 0.3f) { Stroke(tool, 0, lead, P(to)); }

    // n strokes of the tool into the target and back out, in one hold.
    static void Rub(GameObject tool, GameObject target, int n, float hold = 0)
    {
        // P(tool) is read once, at call time, so every back-stroke returns to the tool's home. For
        // example, n = 11 gives 22 moves, alternating between target and home.
        Stroke(tool, hold, 0.3f, Enumerable.Repeat(new[] { P(target), P(tool) }, n).SelectMany(p => p).ToArray());
    }

    // A row of dirt patches for the level script, each with its particles and arrow.
    static void Dirt(string row, string name, int n, float y, string parts)
    {
        // The first patch creates the row object at (0, y), and later patches reuse it. Patch x is
        // i - (n - 1) / 2, which centres the row: 5 patches sit at -2 to 2 and 6 at -2.5 to 2.5.
        // Each patch is a trigger carrying the level script, with piecesparticle, brushparticle
        // and arrow children.
        for (int i = 0; i < n; i++)
            Parts(O(name, i == 0 ? O(row, null, 0, y) : named[row], i - (n - 1) / 2f, 0, "SBA! " + parts), "SAPN", "piecesparticle", "brushparticle", "arrow");
    }

    static void Level3Objects()
    {
        Dirt("gums", "gum dirt", 5, 2, "Level3");
        Dirt("patches", "yellow dirt", 6, 0.5f, "Level3#yellowdirt");
        // One space per level. "paste_on brush=toothbrushpaste" also registers the paste sprite as
        // toothbrushpaste for the link pass. The three jug hands share one name, so named["hand"]
        // ends at the last of them.
        Tree(@"
tools
 mouth freshener spray_panel|-2|-4|T
  mouth freshener spray|0|0|S-
   mouthsprayedge|0|0|e
   sprayparticle|0|0|P
 toothbrush_minigame_panel|-0.7|-4|T
  toothbrush|0|0|S-
   brushedge|0|0|e#toothbrushedge
  paste_on brush=toothbrushpaste|0|0|S-
  hand|0|0|S-
  brushsound|0|0|A
 tongue cleaner_panel|0.7|-4|T
  tongue cleaner|0|0|S-
   tongueedge|0|0|e#tonguecleancollider
   tonguecleanparticle|0|0|P
 gum cleaner_panel|2|-4|T
  gum cleaner|0|0|S-
   drillmachineedge|0|0|Se-#drillmachineedge
  drillsound|0|0|A
smoke|0|3.5|
 smokecollider|0|0|BA! Level3
tongue_dirst|0|-1.5|SBA! Level3
toothpasteminigame|0|0|~
 minigame
  jugparent|0|0.3|NA
   juicer_jug
    jugedge|0|1|e! ToothPasteMinigame
     Canvas
      jugwater|0|0|I
      jugwaterpink|0|0|I
    jug_cap=jugcap|1.5|2|SBA ToothPasteMinigame
     hand|0|0|SN-
    jug_pasteedge|-1.6|-1.2|SE ToothPasteMinigame#jugpasteedge
    toothpaste_empty|-2.2|-2.3|SBA0 ToothPasteMinigame
     toothpaste_filled|0|0|S
     hand|0|0|S-/ handmoveanimation
    button_red|2.2|-2.3|SBA ToothPasteMinigame
     button_green|0|0|S-
     hand|0|0|S-/ handmoveanimation
  toothpasteminiclosebtn=btnsound|2.8|4.3|SBA ToothPasteMinigame");
        // The toothpaste mini-game (J19): six ingredients, three asked in the slots; in front of the level.
        List<GameObject> veg = new[] { "onion", "ginger", "cinamon", "lemon", "mint", "water bottle" }
            .Select((n, i) => O(n, named["minigame"], i - 2.5f, -3.8f, "SBA ToothPasteMinigame#vegetable")).ToList();
        // Three slots at x -1, 0 and 1, above the ingredients.
        List<GameObject> slots = Enumerable.Range(0, 3).Select(i => O("slot", named["minigame"], i - 1, 4.3f, "S")).ToList();
        R(slots[0]).sprite = R(veg[0]).sprite;
        // The close button's script gets all six ingredients and the three slots; the paste test
        // reads the asked set back from its ingredientsArr.
        W(named["btnsound"].GetComponent<ToothPasteMinigame>(), "totalingredientsArr", veg, "ingredientsArr", slots);
        // The jug edge shares the same slot list and gets six drop prefabs; named["drop"] ends at
        // the last of them.
        W(named["jugedge"].GetComponent<ToothPasteMinigame>(), "ingredientsArr", slots,
            "ParticleArr", Enumerable.Range(0, 6).Select(i => Prefab("drop", "SA")).ToList());
        named["toothpasteminigame"].transform.position = Vector3.back;
    }

    [Fact]
    public void Level3SprayTongueAndGumTasksAndThePastelessBrushOpensThePasteGame()
    {
        Load("Level3", 4, Level3Objects);
        GameObject spray = Bar("mouth freshener spray_panel"), tongue = Bar("tongue cleaner_panel"), gum = Bar("gum cleaner_panel");
        Vector3 home = P(spray);
        // Three sprays, each followed by 2.5 s, are expected to bring the smoke's x scale to 0.7,
        // checked to three decimals.
        for (int i = 0; i < 3; i++)
        {
            Drag(spray, F("smoke"));
            Wait(2.5f);
        }
        Assert.Equal(0.7f, F("smoke").transform.localScale.x, 3);
        // The spray is expected back where it started.
        Assert.Equal(home, P(spray));
        Rub(tongue, F("tongue_dirst"), 11);
        // One hold carries the gum cleaner over the five gum patches, staying 3.1 s on each.
        Stroke(gum, 3.1f, 0.3f, Kids("gums").Select(P).ToArray());
        Assert.All(new[] { spray, tongue, gum }, t => Assert.True(Done(t)));

        // The brush has no paste yet, so a tap opens the paste mini-game and turns the gum
        // cleaner's box off; the close button turns it back on.
        UnityHost.Tap(Bar("toothbrush_minigame_panel"));
        Assert.True(named["toothpasteminigame"].activeSelf);
        Assert.False(Box(gum).enabled);
        UnityHost.Tap(F("toothpasteminiclosebtn"));
        Assert.False(named["toothpasteminigame"].activeSelf);
        Assert.True(Box(gum).enabled);
        // Every test ends by requiring UnityHost.Errors to be empty.
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void PasteGameTakesTheAskedIngredientsBlendsAndPutsPasteOnTheBrush()
    {
        Load("Level3", 4, Level3Objects);
        GameObject brush = Bar("toothbrush_minigame_panel"), cap = named["jug_cap"];
        // The jug opens over a gum patch of the level: the game has started before that trigger reaches it.
        Kids("gums")[2].transform.position = P(named["jugedge"]);
        UnityHost.Tap(brush);
        ToothPasteMinigame close = F("toothpasteminiclosebtn").GetComponent<ToothPasteMinigame>();
        // The asked set is read from the slot sprites after the tap. Distinct guards against a
        // repeated sprite, and the count check below requires three different ones.
        List<Sprite> asked = close.ingredientsArr.Select(s => R(s).sprite).Distinct().ToList();
        // The first of the six ingredients whose sprite is not asked; Prepend makes it the first
        // one dragged.
        GameObject other = close.totalingredientsArr.First(v => !asked.Contains(R(v).sprite));
        Vector3 home = P(other);
        foreach (GameObject v in close.totalingredientsArr.Where(v => asked.Contains(R(v).sprite)).Prepend(other))
        {
            Drag(v, F("jugedge"));
            Wait(2.2f);
        }
        // The unasked ingredient is expected back home, and each asked one greys its slot.
        Assert.Equal(home, P(other));
        Assert.Equal(3, asked.Count);
        Assert.All(close.ingredientsArr, s => Assert.Equal(Color.gray, R(s).color));
        // A cap at 240 degrees, checked to one decimal, is expected once the three asked
        // ingredients are in.
        Assert.Equal(240f, cap.transform.eulerAngles.z, 1);
        UnityHost.Tap(cap);
        Drag(F("toothpaste_empty"), F("jug_pasteedge"));
        UnityHost.Tap(F("button_red"));
        Assert.True(R(F("button_green")).enabled);
        // After 4 s the cap is expected back at 0, the mini-game closed and the brush showing its
        // paste sprite.
        Wait(4);
        Assert.Equal(0f, cap.transform.eulerAngles.z, 1);
        Assert.False(named["toothpasteminigame"].activeSelf);
        Assert.True(R(named["paste_on brush"]).enabled);

        // With paste on it the brush cleans the six yellow patches.
        Kids("patches").ForEach(patch => Rub(brush, patch, 11));
        Assert.True(Done(brush));
        Assert.Empty(UnityHost.Errors);
    }

    // The tooth-fixing tool, two broken teeth and the replacement grid (J22) of Level1 (Level9) or Level4.
    static void FixParts(string script)
    {
        Tree(@"
tools
 tooth fixing tool_panel|0|-4|T
  tooth fixing tool|0|0|S-
  hole|0|0|S-
TeethGrid|0|0|~
AppLovinListner|0|0| AppLovinEventListner");
        // Six grid teeth sit at x -2.5 to 2.5. The lock sprite shows only on teeth 4 to 6, so grid
        // children 3 to 5 are locked and 0 to 2 are free.
        for (int i = 1; i <= 6; i++)
            O("lock", O("gridtooth" + i, named["TeethGrid"], i - 3.5f, 3.8f, "SB " + script), 0, 0, i > 3 ? "S" : "S-");
        // Made after the six teeth, so the close button is child 6 of TeethGrid and
        // Child(TeethGrid, i) for i below 6 is a tooth.
        O("teethselbgclose_btn=btnclickSound", named["TeethGrid"], 2.8f, 2.6f, "SBA " + script);
        // An alias so fields spelled StarParticle link to the same prefab as starparticle.
        named["StarParticle"] = named["starparticle"];
        // Two broken teeth at x -2 and -0.8, each with dirt and arrow children; they are root
        // objects, not children of character.
        Bar("tooth fixing tool_panel").GetComponent<DragScript>().teethArr = Enumerable.Range(0, 2)
            .Select(i => Parts(O("broken tooth", null, i * 1.2f - 2, 0.3f, "SBA"), "SN", "dirt", "arrow")).ToList();
    }

    static void Level4Objects()
    {
        FixParts("Level4");
        // Four gum patches at x -1.5 to 1.5.
        Dirt("gums", "gum dirt", 4, 1.8f, "Level4");
        // xrayminigame starts at x 8; the X-ray test expects it at the origin once the tool has
        // been used.
        Tree(@"
tools
 gum cleaner_panel|-2.4|-4|T
  gum cleaner_a|0|0|S-
   drillmachineedge|0|0|Se-#drillmachineedge
  drillsound|0|0|A
 mouth water sucking pipe|-1.2|-4|T
  pipeedge|0|0|e#mouthsuckeredge
 tooth xray tool_panel=xraypanel|1.2|-4|T
  xraysound|0|0|A
  xrayedge|0|0|e#brokentooth
teeth_for mouth water pipe|1|-1|SBA!- Level4
 arrow|0|0|S
mouthwater|1|-1.5|
xray
 xraywindow|0|0.37|M
 teeth_skeleton
  circle|0|0|S
  skeletontooth|0|0|S-
character
 brokentooth|2.3|0.3|SBA! Level4#brokentooth
xrayminigame=xraymingame|8|0|");
        // The X-ray test expects the broken tooth to end with this sprite.
        named["brokentooth"].GetComponent<Level4>().WhiteToothSprite = UnityHost.Sprite("white tooth");
        // The X-ray puzzle (J21), off screen: eight tray teeth and the slots of the same names.
        List<GameObject> slots = Enumerable.Range(0, 8).Select(i => O("x" + i, named["xrayminigame"], i * 0.8f - 2.8f, 1.5f, "SA")).ToList();
        // Tray teeth reuse the slot names in reverse order, so tray x0 sits at 2.8, under slot x7.
        // Made after the slots, they are children 8 to 15 of xrayminigame and replace the slots in
        // the registry.
        List<GameObject> tray = Enumerable.Range(0, 8).Select(i => O("x" + i, named["xrayminigame"], 2.8f - i * 0.8f, -2.5f, "SBA XrayMinigame")).ToList();
        // Every tray tooth shares the same two lists.
        tray.ForEach(t => W(t.GetComponent<XrayMinigame>(), "traytoothArr", tray, "toothArr", slots));
    }

    [Fact]
    public void Level4DrillWaterAndToothFixTasks()
    {
        Load("Level4", 4, Level4Objects);
        GameObject gum = Bar("gum cleaner_panel"), pipe = Bar("mouth water sucking pipe");
        DragScript fix = Bar("tooth fixing tool_panel").GetComponent<DragScript>();
        // The gum cleaner stays 3.1 s on each of the four patches.
        Stroke(gum, 3.1f, 0.3f, Kids("gums").Select(P).ToArray());
        // The pipe is dragged with a 0.5 lead; after 2.2 s the mouth water is expected to have
        // shrunk to nothing.
        Drag(pipe, F("teeth_for mouth water pipe"), 0.5f);
        Wait(2.2f);
        Assert.Equal(Vector3.zero, F("mouthwater").transform.localScale);
        Assert.Equal(new Vector3(-2.52f, -3.15f), P(pipe));
        // Each broken tooth is touched with the fixing tool, then a free grid tooth (child 0, then
        // child 1) is picked for it.
        for (int i = 0; i < 2; i++)
        {
            Drag(fix.gameObject, fix.teethArr[i]);
            UnityHost.Tap(Child(fix.TeethGrid, i));
        }
        Assert.All(new[] { gum, pipe, fix.gameObject }, t => Assert.True(Done(t)));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void XrayToolOpensThePuzzleAndEightTeethChangeTheBrokenTooth()
    {
        Load("Level4", 4, Level4Objects);
        GameObject xtool = Bar("tooth xray tool_panel"), game = F("xrayminigame"), tooth = F("character/brokentooth");
        Drag(xtool, tooth);
        Wait(1.3f);
        Assert.Equal(Vector3.zero, P(game));
        Assert.False(Box(Bar("gum cleaner_panel")).enabled);
        // Child 8 is the first tray tooth, x0, because the eight slots were made first.
        XrayMinigame puzzle = Child(game, 8).GetComponent<XrayMinigame>();
        GameObject first = puzzle.traytoothArr[0];
        Vector3 home = P(first);
        // toothArr[1] is slot x1, not x0, so the tooth is expected back where it started.
        Drag(first, puzzle.toothArr[1]);
        Assert.Equal(home, P(first));
        // Each tray tooth goes to the slot with the same name.
        puzzle.traytoothArr.ForEach(t => Drag(t, puzzle.toothArr.First(s => s.name == t.name)));
        Wait(0.2f);
        // A starparticle clone is expected within 0.2 s; 2.1 s later the puzzle closes, the gum
        // cleaner's box is back and the tool is done.
        Assert.NotNull(F("starparticle(Clone)"));
        Wait(2.1f);
        Assert.False(game.activeSelf);
        Assert.True(Box(Bar("gum cleaner_panel")).enabled);
        Assert.Same(tooth.GetComponent<Level4>().WhiteToothSprite, R(tooth).sprite);
        Assert.True(R(F("skeletontooth")).enabled);
        Assert.True(Done(xtool));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void ToothGridOfLevel1AndLevel4ReplacesTheToothOrAsksAVideoForALockedOne()
    {
        foreach (string script in new[] { "Level9", "Level4" })
        {
            UnityHost.Reset();
            // The Level9 script is loaded in a scene named Level1, and the Level4 script in
            // Level4.
            Load(script == "Level9" ? "Level1" : "Level4", 4, () => FixParts(script));
            DragScript fix = Bar("tooth fixing tool_panel").GetComponent<DragScript>();
            // Child 4 is gridtooth5, which is locked; child 1 is gridtooth2, which is free.
            GameObject tooth = fix.teethArr[0], locked = Child(fix.TeethGrid, 4), pick = Child(fix.TeethGrid, 1);
            Drag(fix.gameObject, tooth);
            // With no video ready, a tap on the locked tooth opens a popup. After MakeVideoReady
            // the same tap shows one rewarded ad and stores the tooth in the listener.
            UnityHost.Tap(locked);
            Assert.Equal("No Video Ad Available.Try Later.", MNPopup.Open.Message);
            AppLovin.MakeVideoReady();
            UnityHost.Tap(locked);
            Assert.Equal(new[] { "rewarded" }, AppLovin.Shown);
            Assert.Same(locked, F("AppLovinListner").GetComponent<AppLovinEventListner>().objselected);
            // Closing the grid without a pick re-enables the tooth's box, so the tool can be
            // brought to it again.
            UnityHost.Tap(F("teethselbgclose_btn"));
            Assert.False(fix.TeethGrid.activeSelf);
            Assert.True(Box(tooth).enabled);
            Drag(fix.gameObject, tooth);
            UnityHost.Tap(pick);
            Assert.False(fix.TeethGrid.activeSelf);
            // The picked grid tooth's sprite replaces the broken tooth's.
            Assert.Same(R(pick).sprite, R(tooth).sprite);
            Assert.Empty(UnityHost.Errors);
        }
    }

    // Six sprite holders of a brace.
    static GameObject Brace(GameObject parent, string name, float x, float y)
    {
        // The brace itself has only an AudioSource. Its six slot children sit at x -2.5 to 2.5,
        // and the sticker test reads their sprites in that order.
        GameObject brace = O(name, parent, x, y, "A");
        for (int i = 0; i < 6; i++)
            O("slot", brace, i - 2.5f, 0, "S");
        return brace;
    }

    static void Level5Objects(bool open)
    {
        // braces_panel and the mini-game icon start with their boxes off. braces has two boxes,
        // both off, and crooked has its BracesTeethFix off. sounds gets two AudioSources, and the
        // mini-game is built inactive unless open is true.
        Tree(@"
tools
 braces cream_panel|-2|-4|T
  bracescream|0|0|S-
  hand icon|0|0|S
  creamedge|0|0|e#gumcreamedge
 braces_panel=bracespanel|0|-4|T0
 bracesminigame_icon=bracesminigameicon|2|-4|T0
bracestray|0|-5|A
bracesindicator|0|4|~
creams
teeth
bracescollider|0|0.6|B! BracesFix
minigamecollider|0|-1.5|B! BracesFix
tray2=tray|-7|-1.54|SBA~ BracesFix
character
 braces|0|0.6|SBBA0 DragScript BracesFix
  hand icon=hand|0|0|~
 crooked|0|1|/ BracesTeethFix
 righteeth|0|1.2|
 bracestohide|0|0.6|
clock|-7|1.55|A~
 ringsound|0|0|A
 needle|0|0|A Bracesclockanimation
bracesminigame=braceminigame|0|0|A" + (open ? "" : "~") + @"
 rows
  r3=stickermanager|-3.5|0| StickersManager
  endpointobj|3.5|0|
 questionmark|-2.5|3.5|S
 correctsticker|-2.5|3.5|S
 sounds|0|0|AA
 wrongSound|0|0|A
 taskcompleteSound|0|0|A");
        // The braces sticker mini-game (J24): stickers scroll along row r3, the asked one shows in the corner.
        W(named["r3"].GetComponent<StickersManager>(), "StickerSelectedArr", new List<Sprite>(),
            "StickersArr", Enumerable.Range(0, 6).Select(i => UnityHost.Sprite("sticker" + i)).ToList());
        // The upper brace sits at x 0 and the lower one at x 7, off to the right.
        Brace(named["bracesminigame"], "upperbrace=braceupper", 0, -2.2f);
        Brace(named["bracesminigame"], "lowerbrace=bracelower", 7, -2.2f);
        // The sticker prefab's script gets both AudioSources of sounds as its correct sounds.
        Prefab("stickerprefab", "SB BracesMinigame").GetComponent<BracesMinigame>().correctSoundList = named["sounds"].GetComponents<AudioSource>();
        Prefab("wrongprefab", "S");
        Prefab("correctprefab", "S");
        // Twelve positions shared by cream, brace and tray piece: x = i % 6 - 2.5 runs from -2.5
        // to 2.5, the first six at y 3.2 and the rest at y 2.
        for (int i = 0; i < 12; i++)
        {
            float x = i % 6 - 2.5f, y = i < 6 ? 3.2f : 2;
            GameObject c = O("cream", named["creams"], x, y);
            // Each cream gets its split first, so the split is child 0, which the cream test rubs.
            O("braces cream_split", c, 0, 0, "SBA!- BracesFix").transform.localScale = new Vector3(0.4f, 0.4f, 1);
            // The brace's creamobject is the cream parent, which Parts also gives particles and an
            // arrow.
            O("brace", named["teeth"], x, y, "SBA!- BracesFix#brace").GetComponent<BracesFix>().creamobject = Parts(c, "SP", "creamparticle", "arrow");
            // Tray pieces sit in two rows under bracestray, at local y -3.2 and -4.3, each with a
            // small bracecollider box behind it.
            O("bracecollider", O("brace_single big_panel", named["bracestray"], x, i < 6 ? -3.2f : -4.3f, "SBAD"), 0, 0, "e");
        }
        // The second of the braces' two boxes becomes a trigger; both stay off as built.
        named["braces"].GetComponents<BoxCollider2D>()[1].isTrigger = true;
        // crooked starts turned 20 degrees; the sticker test expects it at 0 once the braces are
        // on.
        named["crooked"].transform.rotation = Quaternion.Euler(0, 0, 20);
        W(named["crooked"].GetComponent<BracesTeethFix>(), "time", 1f);
        W(named["needle"].GetComponent<Bracesclockanimation>(), "rotationtime", 1f, "clockstaytime", 1f);
        // ub and lb, the braces on the character, are children of character at y 1.2 and 0 and
        // start hidden; teethArr holds only crooked.
        W(named["braces"].GetComponent<BracesFix>(), "upperbrace", Brace(named["character"], "ub", 0, 1.2f), "lowerbrace", Brace(named["character"], "lb", 0, 0),
            "teethArr", new List<GameObject> { named["crooked"] });
        named["ub"].SetActive(false);
        named["lb"].SetActive(false);
    }

    // Waits until the asked sticker shows and one like it (or, for a wrong tap, another) scrolls by, and taps it.
    static Sprite TapSticker(bool right)
    {
        StickersManager m = named["r3"].GetComponent<StickersManager>();
        // Tries for up to 60 * 30 = 1800 steps, then gives up with an exception.
        for (int f = 0; f < 60 * 30; f++)
        {
            UnityHost.Step();
            SpriteRenderer asked = R(m.correctsticker);
            // A candidate needs a started round (currenttag not negative), a fully shown asked
            // sticker (alpha 1), a BracesMinigame script and an x within 3 of the centre. Its
            // sprite must match the asked one exactly when right is true, and differ when it is
            // false.
            GameObject s = Kids("bracesminigame").FirstOrDefault(g => BracesMinigame.currenttag >= 0 && asked.color.a == 1
                && g.GetComponent<BracesMinigame>() != null && Math.Abs(P(g).x) < 3 && (R(g).sprite == asked.sprite) == right);
            if (s != null)
            {
                // The sprite is read before the tap, so the caller gets it as it was when tapped.
                Sprite sprite = R(s).sprite;
                UnityHost.Tap(s);
                return sprite;
            }
        }
        throw new Exception("no sticker to tap came by");
    }

    [Fact]
    public void Level5CreamAndBracesTasksOpenTheStickerGame()
    {
        Load("Level5", 3, () => Level5Objects(false));
        GameObject cream = Bar("braces cream_panel"), panel = Bar("braces_panel");
        // Child(c) is the cream split; each gets three strokes with a 0.25 s hold at each point.
        Kids("creams").ForEach(c => Rub(cream, Child(c), 3, 0.25f));
        Assert.True(Done(cream));
        Wait(1.1f);
        // braces_panel, whose box started off, is dragged to bracescollider after 1.1 s. Then the
        // twelve tray pieces go to the twelve braces in the same order.
        Drag(panel, F("bracescollider"), 0.8f);
        Wait(0.6f);
        List<GameObject> pieces = Kids("bracestray"), teeth = Kids("teeth");
        for (int i = 0; i < 12; i++)
            Drag(pieces[i], teeth[i], 0.8f);
        Wait(0.6f);
        Assert.All(teeth, t => Assert.True(R(t).enabled));
        Assert.True(Done(panel));
        // Dragging the icon to minigamecollider is expected to start the mini-game's sound.
        Drag(Bar("bracesminigame_icon"), F("minigamecollider"), 0.8f);
        Assert.True(F("bracesminigame").GetComponent<AudioSource>().isPlaying);
        Assert.Empty(UnityHost.Errors);
    }

    // Ends the level: the braces go on the character, the teeth straighten, the clock rings, the braces go on the tray.
    [Fact]
    public void StickerGameFillsTheBracesThatThenGoOnTheCharacter()
    {
        Load("Level5", 3, () => Level5Objects(true));
        GameObject upper = named["upperbrace"], braces = named["braces"];
        // A wrong tap comes first and should show the wrong prefab and sound; the next tap is a
        // right one.
        TapSticker(false);
        Assert.NotNull(F("wrongprefab(Clone)"));
        Assert.True(F("wrongSound").GetComponent<AudioSource>().isPlaying);
        List<Sprite> tapped = new List<Sprite> { TapSticker(true) };
        Assert.NotNull(F("correctprefab(Clone)"));
        Wait(1.1f);
        // The upper brace was built with six slots, so child 6 was added after them; 1.1 s after
        // the right tap it is expected at the first slot.
        Assert.Equal(P(Child(upper)), P(Child(upper, 6)));
        // Eleven more right taps make twelve. The check after 2.2 s expects them on ub then lb, in
        // tap order.
        tapped.AddRange(Enumerable.Range(1, 11).Select(i => TapSticker(true)));
        Wait(2.2f);
        Assert.Null(F("bracesminigame"));
        Assert.Equal(tapped, Kids("ub").Concat(Kids("lb")).Select(t => R(t).sprite));
        Assert.Equal(new Vector3(-2.32f, 1.55f), P(F("clock")));
        Assert.Equal(0f, F("crooked").transform.eulerAngles.z, 1);
        Wait(2.5f);
        Assert.True(F("ringsound").GetComponent<AudioSource>().isPlaying);
        Assert.True(named["hand"].activeSelf);

        // The braces are pressed, held 0.6 s and released just right and below tray2; 3.5 s later
        // they are expected to be parented to it.
        UnityHost.PointerDown(P(braces));
        Wait(0.6f);
        UnityHost.PointerMove(P(F("tray2")) + new Vector3(0.3f, -0.3f));
        UnityHost.PointerUp();
        Wait(3.5f);
        Assert.Equal("tray2", braces.transform.parent.name);
        Assert.True(Done(Bar("bracesminigame_icon")));
        Assert.Empty(UnityHost.Errors);
    }
}
