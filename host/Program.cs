// The host: does Unity's part for the game (the frame loop, the scenes, taps and clicks) as a console program.
using System;
using System.Threading;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Code;
using Code.Features;
using Code.Lib;
using Code.Tools;
using Gamelogic.Grids2;
using TMPro;
using TouchScript.Gestures;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Host
{
    /// <summary>
    /// Does Unity's part for the game: builds the scenes and assets (Scenes), runs frames and turns
    /// commands into taps, clicks and gestures. Reads one command a line from standard input:
    ///   wait SECONDS   frames of 1/30 s
    ///   press NAME     clicks the active Button/Toggle and fires the TapGesture on the object whose
    ///                  path ends with NAME, or that carries the tutorial tag NAME
    ///   tap X Y        taps the world on the tile of grid point (X,Y)
    ///   pan DX DY      moves the camera by DX, DY world units (x, z) through its two-finger gesture
    ///   zoom FACTOR    pinches (FACTOR above 1 spreads the fingers: zooms in)
    ///   back           the back key
    ///   pause, resume  the app goes to the background and comes back
    ///   mapedit [TERRAIN] the Unity editor tool's part for the map editor: paint TERRAIN on tapped
    ///                  tiles; with no name, back to normal play
    ///   show           texts, buttons, camera, the tiles on screen and the carts
    ///   quit           quits (so does the end of input)
    /// Lines starting with '#' are skipped. Each input (press, tap, pan, zoom, back) is followed by one
    /// frame. Tests call Boot() and Run().
    /// </summary>
    public static class Program
    {
        public const float STEP = 1f / 30f;

        static readonly string[] OVERLAY_ROOTS = { "CellStateRoot", "CellLevelRoot", "ClaimButtonRoot", "UpgradableIconRoot" };

        static StringBuilder output;
        static bool quit;

        public static void Main()
        {
            Console.Write(Boot());
            string line;
            while (!quit && (line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length > 0 && !line.StartsWith("#"))
                {
                    Console.WriteLine("> " + line);
                    Console.Write(Run(line));
                }
            }
            if (!quit)
            {
                Console.Write(Run("quit"));
            }
        }

        /// <summary>
        /// Starts (or restarts) the app at scene 0 and runs frames until scene 1's systems run and
        /// its loading screen is gone; returns a line for each frame that ended with it shown.
        /// </summary>
        public static string Boot()
        {
            Scenes.Register();
            quit = false;
            output = new StringBuilder();
            SceneManager.LoadScene(0);
            for (int i = 0; i < 40; i++)
            {
                Engine.Step(STEP);
                bool loading = Object.FindObjectOfType<LoadingScreenView>() != null;
                if (loading)
                {
                    Print("frame " + (i + 1) + ": loading screen shown");
                }
                else if (Object.FindObjectOfType<GameController>())
                {
                    break;
                }
            }
            return output.ToString();
        }

        /// <summary>
        /// Runs one command and returns what it printed.
        /// </summary>
        public static string Run(string _command)
        {
            output = new StringBuilder();
            string[] args = _command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                switch (args.Length == 0 ? string.Empty : args[0])
                {
                    case "wait":
                        Wait(Number(args[1]));
                        break;
                    case "press":
                        Press(_command.Substring(_command.IndexOf("press") + 5).Trim());
                        Frame();
                        break;
                    case "tap":
                        Tap(new GridPoint2((int)Number(args[1]), (int)Number(args[2])));
                        Frame();
                        break;
                    case "pan":
                        Pan(Number(args[1]), Number(args[2]));
                        Frame();
                        Print("camera " + Format(Camera.main.transform.position));
                        break;
                    case "zoom":
                        CameraController.Instance.ManipulationGesture.Fire(Vector3.zero, Number(args[1]));
                        Frame();
                        Print("camera " + Format(Camera.main.transform.position));
                        break;
                    case "back":
                        Input.PressKey(KeyCode.Escape);
                        Frame();
                        break;
                    case "pause":
                        Engine.Pause(true);
                        break;
                    case "resume":
                        Engine.Pause(false);
                        break;
                    case "mapedit":
                        MapEdit(args.Length > 1 ? args[1] : null);
                        break;
                    case "show":
                        Show();
                        break;
                    case "quit":
                        quit = true;
                        Engine.Quit();
                        break;
                    default:
                        Print("unknown command: " + _command);
                        break;
                }
            }
            catch (Exception e)
            {
                Print("error: " + e.Message);
            }
            return output.ToString();
        }

        /// <summary>
        /// One frame. A threaded save freezes the simulation for as long as it takes in real time,
        /// so frames of no game time are run until it has finished.
        /// </summary>
        static void Frame()
        {
            Engine.Step(STEP);
            var appState = Contexts.sharedInstance.appState;
            for (int i = 0; i < 10000 && appState.isFreezeSimForSaving; i++)
            {
                Thread.Sleep(1);
                Engine.Step(0f);
            }
        }

        static void Print(string _line)
        {
            output.Append(_line).Append('\n');
        }

        static float Number(string _s)
        {
            return float.Parse(_s, CultureInfo.InvariantCulture);
        }

        static string Format(Vector3 _v)
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", _v.x, _v.y, _v.z);
        }

        static void Wait(float _seconds)
        {
            for (int i = Mathf.CeilToInt(_seconds / STEP - 0.001f); i > 0; i--)
            {
                Frame();
            }
        }

        // ---- input ----

        static void Press(string _name)
        {
            GameObject target = Clickables().FirstOrDefault(_go => Path(_go) == _name || Path(_go).EndsWith("/" + _name) || Tags(_go).Contains(_name));
            if (target == null)
            {
                Print("nothing matched " + _name);
                return;
            }
            bool done = false;
            foreach (Button button in On<Button>(target))
            {
                done |= button.Press();
            }
            foreach (Toggle toggle in On<Toggle>(target))
            {
                done |= toggle.Press();
            }
            foreach (TapGesture gesture in On<TapGesture>(target))
            {
                gesture.Fire();
                done = true;
            }
            Print((done ? "pressed " : "not interactable: ") + Path(target));
        }

        static void Tap(GridPoint2 _point)
        {
            RenderContext render = Contexts.sharedInstance.render;
            if (!render.hasTerrainMap)
            {
                Print("no map yet");
                return;
            }
            Vector2 screen = Screen(render.terrainMap.Map.GridToWorld(_point));
            if (float.IsNaN(screen.x))
            {
                Print(_point + " is off screen");
                return;
            }
            Object.FindObjectOfType<WorldTapInput>().GetComponent<TapGesture>().Fire(screen);
            // the tutorial's input blocker lets only its highlighted tile through
            InputEntity[] allowed = Contexts.sharedInstance.input.GetGroup(InputMatcher.GridInputWhiteList).GetEntities();
            string blocked = allowed.Length == 0 || allowed.Any(_e => _e.gridInputWhiteList.Allowed == _point)
                ? string.Empty
                : " (the tutorial lets only " + string.Join(", ", allowed.Select(_e => _e.gridInputWhiteList.Allowed)) + " through)";
            Print("tapped " + _point + " at " + Format(screen) + blocked);
        }

        static void Pan(float _dx, float _dz)
        {
            // the controller moves its pivot by (-x, y, -z) * PanSpeed of the gesture's delta, turned by the pivot
            CameraController controller = CameraController.Instance;
            Vector3 local = Quaternion.Inverse(controller.Pivot.rotation) * new Vector3(_dx, 0f, _dz) * (1f / controller.PanSpeed);
            controller.TwoFingerMoveGesture.Fire(new Vector3(-local.x, local.y, -local.z), 1f);
        }

        /// <summary>
        /// The screen point of a world point through the main camera, or NaN when it is off screen.
        /// </summary>
        static Vector2 Screen(Vector3 _world)
        {
            Camera camera = Camera.main;
            Vector3 p = camera.WorldToScreenPoint(_world);
            bool on = p.z > 0f && p.x >= 0f && p.x <= camera.pixelWidth && p.y >= 0f && p.y <= camera.pixelHeight;
            return on ? new Vector2(p.x, p.y) : new Vector2(float.NaN, float.NaN);
        }

        /// <summary>
        /// Does the Unity editor tool's part for MapEditGridInputProcessor: edits the map the game is
        /// built from, sets the brush and switches to MapEdit mode; no name switches back to Normal.
        /// </summary>
        static void MapEdit(string _terrain)
        {
            Contexts contexts = Contexts.sharedInstance;
            if (_terrain == null)
            {
                contexts.viewModel.ReplaceGameUiMode(GameUiMode.Mode.Normal);
                Print("map edit off");
                return;
            }
            if (!Enum.TryParse(_terrain, out TerrainType terrain) || terrain.ToString() != _terrain || terrain == TerrainType.Count)
            {
                Print("unknown terrain: " + _terrain);
                return;
            }
            if (!contexts.mapEditor.hasEditorMapData)
            {
                contexts.mapEditor.SetEditorMapData(Code.GameData.InitialMap);
            }
            contexts.mapEditor.ReplaceSelectedTerrainType(terrain);
            contexts.viewModel.ReplaceGameUiMode(GameUiMode.Mode.MapEdit);
            Print("map edit: painting " + terrain);
        }

        // ---- the scene as the player sees it ----

        static IEnumerable<GameObject> Clickables()
        {
            return Object.FindObjectsOfType(typeof(Selectable)).Concat(Object.FindObjectsOfType(typeof(TapGesture)))
                .Cast<Component>()
                .Where(_c => _c is Button || _c is Toggle || (_c is TapGesture && !_c.GetComponent<WorldTapInput>()))
                .Select(_c => _c.gameObject)
                .Distinct();
        }

        /// <summary>
        /// The components of type T on _go itself.
        /// </summary>
        static IEnumerable<T> On<T>(GameObject _go) where T : Component
        {
            return _go.GetComponentsInChildren<T>(true).Where(_c => _c.gameObject == _go);
        }

        static IEnumerable<string> Tags(GameObject _go)
        {
            return On<TutorialUiTarget>(_go).Select(_t => _t.UiTag).Where(_t => !string.IsNullOrEmpty(_t));
        }

        /// <summary>
        /// Names from the root down; a name that siblings share gets its index among them, e.g. "Element(Clone)[2]".
        /// </summary>
        static string Path(GameObject _go)
        {
            List<string> parts = new List<string>();
            for (Transform t = _go.transform; t != null; t = t.parent)
            {
                string name = t.name;
                if (t.parent != null)
                {
                    int same = 0;
                    int index = 0;
                    foreach (Transform sibling in t.parent)
                    {
                        if (sibling == t)
                        {
                            index = same;
                        }
                        same += sibling.name == name ? 1 : 0;
                    }
                    name += same > 1 ? "[" + index + "]" : string.Empty;
                }
                parts.Insert(0, name);
            }
            return string.Join("/", parts);
        }

        static string Clean(string _text)
        {
            string text = Regex.Replace(_text, "<sprite name=\"?(\\w+)\"?>", "[$1]");
            text = Regex.Replace(text, "<uppercase>(.*?)</uppercase>", _m => _m.Groups[1].Value.ToUpperInvariant());
            return Regex.Replace(text, "<[^>]*>", string.Empty).Replace("\n", " / ").Trim();
        }

        static void Show()
        {
            Contexts contexts = Contexts.sharedInstance;
            Print(string.Format(CultureInfo.InvariantCulture, "t={0:0.0}s camera {1}", Time.time, Format(Camera.main.transform.position)));
            bool mapped = contexts.render.hasTerrainMap && contexts.render.hasTerrainRenderGrid;
            Print("texts:");
            foreach (Component text in Object.FindObjectsOfType(typeof(TMP_Text)).Concat(Object.FindObjectsOfType(typeof(Text))).Cast<Component>())
            {
                string value = Clean(text is TMP_Text tmp ? tmp.text : ((Text)text).text);
                if (value.Length == 0)
                {
                    continue;
                }
                if (OverlayOf(text.transform) == null || !mapped)
                {
                    Print("  " + Path(text.gameObject) + ": " + value);
                }
            }

            Print("buttons:");
            foreach (GameObject go in Clickables())
            {
                bool on = On<Selectable>(go).All(_s => _s.IsInteractable());
                Print("  " + Path(go) + string.Concat(Tags(go).Select(_t => " #" + _t)) + (on ? string.Empty : " (off)")
                      + (OverlayOf(go.transform) != null && mapped ? " @" + TileOf(go.transform) : string.Empty));
            }

            if (!mapped)
            {
                Print("tiles: no map yet");
                return;
            }
            // the objects over the tiles (level labels, cell panels, claim buttons...) with their texts
            Dictionary<GridPoint2, List<string>> overlays = new Dictionary<GridPoint2, List<string>>();
            foreach (Transform root in OVERLAY_ROOTS.Select(GameObject.Find).Where(_r => _r != null).Select(_r => _r.transform))
            {
                foreach (Transform child in root)
                {
                    // shared canvases (CellStateRoot's "Dynamic") hold parts moved out of the panels
                    foreach (Transform instance in child.GetComponent<Canvas>() ? child.Cast<Transform>() : new[] { child })
                    {
                        if (!instance.gameObject.activeInHierarchy)
                        {
                            continue;
                        }
                        GridPoint2 tile = TileOf(instance);
                        if (!overlays.TryGetValue(tile, out List<string> list))
                        {
                            overlays[tile] = list = new List<string>();
                        }
                        list.Add(instance.name.Replace("Prefab(Clone)", string.Empty) + string.Concat(instance.GetComponentsInChildren<TMP_Text>()
                            .Select(_t => Clean(_t.text)).Where(_t => _t.Length > 0).Select(_t => " '" + _t + "'")));
                    }
                }
            }
            Print("tiles:");
            Grid2<HexCell3D> grid = contexts.render.terrainRenderGrid.Grid;
            int undiscovered = 0;
            foreach (GridPoint2 point in grid.Points)
            {
                HexCell3D cell = grid[point];
                if (cell == null || !cell.gameObject.activeInHierarchy || float.IsNaN(Screen(cell.transform.position).x))
                {
                    continue;
                }
                Transform mesh = cell.transform.Find("meshRoot");
                string look = mesh != null && mesh.childCount > 0 ? mesh.GetChild(0).name : "-";
                if (look == "Undiscovered" && !overlays.ContainsKey(point))
                {
                    undiscovered++;
                    continue;
                }
                StringBuilder line = new StringBuilder("  " + point + " " + look);
                GameEntity entity = contexts.game.GetGridEntity(point);
                if (entity != null)
                {
                    line.Append(entity.hasLevel ? " L" + entity.level.Data : string.Empty)
                        .Append(entity.isPlayerOwned ? " owned" : string.Empty)
                        .Append(entity.hasLockState ? " " + entity.lockState.Value.ToString().ToLowerInvariant() : string.Empty)
                        .Append(entity.hasConstruction ? " constructing" : string.Empty);
                }
                line.Append(cell.Selected ? " selected" : string.Empty)
                    .Append(cell.Highlight ? " highlight" : string.Empty)
                    .Append(cell.Darkened ? " dark" : string.Empty)
                    .Append(cell.MoreDarkened ? " darker" : string.Empty)
                    .Append(cell.InvalidBuildTarget ? " invalid" : string.Empty);
                if (overlays.TryGetValue(point, out List<string> extra))
                {
                    line.Append(" | ").Append(string.Join(" | ", extra));
                }
                Print(line.ToString());
            }
            if (undiscovered > 0)
            {
                Print("  + " + undiscovered + " undiscovered");
            }
            // the carts' views where they are drawn, with the tile they are on and what they carry
            GameEntity[] carts = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.ResourceCollector, GameMatcher.View)).GetEntities();
            if (carts.Length > 0)
            {
                Print("carts:");
            }
            foreach (GameEntity cart in carts)
            {
                Transform view = cart.view.Go.transform;
                Print("  cart of " + cart.resourceCollector.Home + " at " + Format(view.position) + " on " + TileOf(view)
                      + (cart.hasResourcePacket ? string.Format(CultureInfo.InvariantCulture, " carrying {0:0.#} {1}", cart.resourcePacket.Amount, cart.resourcePacket.Type) : string.Empty));
            }
        }

        /// <summary>
        /// The overlay instance (a child of CellStateRoot, CellLevelRoot...) that holds _t, if any.
        /// </summary>
        static Transform OverlayOf(Transform _t)
        {
            for (; _t != null && _t.parent != null; _t = _t.parent)
            {
                if (_t.parent.parent == null && OVERLAY_ROOTS.Contains(_t.parent.name))
                {
                    return _t;
                }
            }
            return null;
        }

        static GridPoint2 TileOf(Transform _t)
        {
            return Contexts.sharedInstance.render.terrainMap.Map.WorldToGrid(_t.position).ToGridPoint2Round();
        }
    }
}
