// The host's scenes and Resources: what the Unity editor would have authored for the game.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Code;
using Code.Features;
using Code.Features.LoadSave;
using Code.Features.Quests;
using Code.Lib;
using Code.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Host
{
    /// <summary>
    /// What the Unity editor would have authored: scene 0 (the loader), scene 1 (the game) and the
    /// assets the code loads from Resources. Scenes and prefabs are lists of objects, one a line:
    ///   path[!] token...   the object at path, its parents made as needed; '!' starts it inactive.
    /// A token is a component type (by class name), #TAG (a TutorialUiTarget with that UiTag),
    /// Field=Value (a field of the component added last) or pos=x,y,z / rot=x,y,z / tag=T for the
    /// object. An object made under a RectTransform gets one too. Fields the lines leave empty are
    /// then filled by Filler, before anything wakes.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// The loader scene is a single object with LoadMainScene. Boot loads it, then steps frames
        /// until a GameController exists, which happens once scene 1 is built.
        /// </summary>
        static readonly string[] SCENE0 =
        {
            "LoadMainScene LoadMainScene",
        };

        // GameController comes first: its Awake makes the contexts that the others read in theirs.
        static readonly string[] SCENE1 =
        {
            "GameController GameController",
            "UnityMainThreadDispatcher UnityMainThreadDispatcher",
            "CameraController CameraController",
            "CameraController/Pivot",
            "CameraController/Pivot/WorldCam Camera tag=MainCamera pos=0,10,-6 rot=60,0,0",
            "CameraController/TwoFingerMoveGesture TransformGesture",
            "CameraController/ManipulationGesture TransformGesture",
            "TransformGestureHost TransformGestureHost TransformGesture",
            "WorldTap WorldTapInput",
            "TerrainRoot",
            "BorderRoot",
            "BorderRoot/BorderPrototype LineRenderer",
            // flat world-space canvases: their local z is the height above the tiles
            "ClaimButtonRoot pos=0,0.5,0 rot=90,0,0",
            "CellStateRoot pos=0,0.5,0 rot=90,0,0",
            "CellLevelRoot pos=0,0.5,0 rot=90,0,0",
            "UpgradableIconRoot pos=0,0.5,0 rot=90,0,0",
            "UI Canvas",
            "UI/LoadingScreen LoadingScreenView",
            "UI/SaveInProgress SaveInProgressView",
            "UI/UiController UiController",
            "UI/HUD PrimeDoTween",
            "UI/HUD/Prestige PrestigeView",
            "UI/HUD/Prestige/ResetHider #BTN_RESETGAME_HIDER TutorialUiHider",
            "UI/HUD/Prestige/ResetHider/ResetButton Button #BTN_RESETGAME",
            "UI/HUD/NextSettlement NextSettlementProgressView #NEXT_SETTLEMENT_COST_BAR",
            "UI/HUD/SelectedCell SelectedCellCoordinateView",
            "UI/HUD/GuideQuests GuideQuestHudUiView Button",
            "UI/HUD/GuideQuests/Container/Entry0 GuideQuestHudUiEntry",
            "UI/HUD/GuideQuests/Container/Entry1 GuideQuestHudUiEntry",
            "UI/HUD/GuideQuests/Container/Entry2 GuideQuestHudUiEntry",
            "UI/HUD/BoostPopup Canvas CellBoostActivatedPopupView",
            "UI/HUD/Menu UiModeObserver ActiveInMode=Normal,Upgrade,BuildLocationHighlight,Link",
            "UI/HUD/Menu/BuildAmount Button BuildAmountSelector",
            "UI/HUD/Menu/Build Button BuildMenuToggleButton",
            "UI/HUD/Menu/Build/Label TextMeshProUGUI",
            "UI/HUD/Menu/Upgrade Button HappyButton UpgradeBuildingMenuButton",
            "UI/HUD/Menu/Destroy Button DestroyButton",
            "UI/HUD/Menu/CancelConstruction Button CancelConstructionCommandButton",
            "UI/HUD/Menu/BuildConfirm Button BuildConfirmButtonView",
            "UI/HUD/Menu/ResourceLink Button",
            "UI/HUD/DevMenu Button",
            "UI/HUD/Ticker TextMeshProUGUI TmProScroller",
            "UI/HUD/ObjName RenderObjName",
            // the panel over the selected cell; its build options are added in BuildScene1
            "UI/CellContextAction CellContextActionView",
            "UI/CellContextAction/buildButton Button",
            "UI/Views/GlobalBuildListView! GlobalBuildListView",
            "UI/Views/GlobalBuildListView/toggleGroup ToggleGroup",
            "UI/Views/GlobalBuildListView/ListContainer/Element GlobalBuildListElement",
            "UI/Views/GlobalBuildListView/ListContainer/Element/toggle Toggle",
            "UI/Views/UpgradeView! UpgradeView",
            "UI/Views/UpgradeView/Element BuildListElement",
            "UI/Views/UpgradeView/Element/Button Button #BTN_UPGRADE",
            "UI/Views/UpgradeView/Element/StatRoot/StatElementPrototype StatOldNewElement",
            "UI/Views/ContextBuildListView! ContextBuildListView",
            "UI/Views/ContextBuildListView/ListContainer/Element BuildListElement",
            "UI/Views/ReallyClaimLandView! ReallyClaimLandView",
            "UI/Views/ReallyClaimLandView/ok Button #BTN_CLAIMLAND",
            "UI/Views/ReallyClaimLandView/unlocksRoot/unlocksText TextMeshProUGUI",
            "UI/Views/ReallyReplaceExistingBuildingView! ReallyReplaceExistingBuildingView",
            "UI/Views/ClaimLandEffectPopupView! ClaimLandEffectPopupView",
            "UI/Views/ClaimLandEffectPopupView/okButton Button #BTN_CLAIMEFFECT_POPUP_OK",
            "UI/Views/FastForwardResultView! FastForwardResultView",
            "UI/Views/DestroyBuildingView! DestroyBuildingView",
            "UI/Views/DestroyBuildingUiElement! DestroyBuildingUiElement",
            "UI/Views/ResetGameUiView! ResetGameUiView",
            "UI/Views/GuideQuestOverviewUiView! GuideQuestOverviewUiView",
            "UI/Views/GuideQuestOverviewUiView/container/Entry GuideQuestOverViewUiEntry",
            "UI/Views/ResourceLinkView! ResourceLinkView",
            "UI/Views/DmView! DmView",
            "UI/Views/DmView/ShareSave Button ShareSaveGame",
            "UI/Views/CrashUiView! CrashUiView",
            "UI/Tutorial/Highlight TutorialHighlightController",
            "UI/Tutorial/Highlight/UiHighlighter! TutorialUiHighlighter",
            "UI/Tutorial/Highlight/CellHighlighter! TutorialCellHighlighter",
            "UI/Tutorial/Highlight/InputBlocker! TutorialInputBlocker",
            "UI/Tutorial/Highlight/InputBlocker/blockers/Right",
            "UI/Tutorial/Highlight/InputBlocker/blockers/Left",
            "UI/Tutorial/Highlight/InputBlocker/blockers/Top",
            "UI/Tutorial/Highlight/InputBlocker/blockers/Bottom",
            "UI/Tutorial/Message TutorialMessage",
            "UI/Tutorial/Message/main/text TextMeshProUGUI",
            "UI/Tutorial/Message/main/button Button #BTN_TUTORIALMESSAGE_OK",
        };

        // The first path segment names the Resources entry.
        static readonly string[] PREFABS =
        {
            "HexCellPrefab3D HexCell3D",
            "HexCellPrefab3D/meshRoot",
            "HexCellPrefab3D/resourceIconParent/resourceIcon SpriteRenderer",
            "HexCellPrefab3D/multiSpriteProgress! MultiSpriteProgressbar",
            "HexCellPrefab3D/multiSpriteProgress/Lines/Line0 SpriteRenderer",
            "HexCellPrefab3D/multiSpriteProgress/Lines/Line1 SpriteRenderer",
            "HexCellPrefab3D/multiSpriteProgress/Lines/Line2 SpriteRenderer",
            "HexCellPrefab3D/multiSpriteProgress/Lines/Line3 SpriteRenderer",
            "HexCellPrefab3D/multiSpriteProgress/Lines/Line4 SpriteRenderer",
            "HexCellPrefab3D/multiSpriteProgress/Lines/Line5 SpriteRenderer",
            "HexCellPrefab3D/missingAssetText! TextMeshPro",
            "CellStatePrefab CellStateView #PRODUCTIONINTERFACE",
            "CellStatePrefab/productionInfoRoot TapGesture Button #BTN_TAPRESOURCE #BTN_SPEEDUP #BTN_COLLECT",
            "ClaimButtonPrefab ClaimButtonView",
            "CellLevelPrefab CellLevelView",
            "UpgradableIconPrefab SpriteRenderer",
            "HexCellSelectionPrefab SpriteRenderer",
            "ResourceTransferViewPrefab ResourceTransferView",
            "ResourceCollectorPrefab/Cargo SpriteRenderer",
            "ResourceLinkButtonPrefab ResourceLinkButtonView Button",
            "CornFoodSpritePrefab SpriteRenderer",
            "LogSpritePrefab SpriteRenderer",
            "ScienceSpritePrefab SpriteRenderer",
        };

        /// <summary>
        /// Boot calls Register every time the app restarts. This flag makes sure the scenes and
        /// Resources entries are registered only on the first call.
        /// </summary>
        static bool registered;

        /// <summary>
        /// Registers the scenes, the prefabs, the text assets found in &lt;output&gt;/Resources and a
        /// plain mesh prefab for every tile look ("Undiscovered", "&lt;Terrain&gt;", "&lt;Terrain&gt;_&lt;Building&gt;").
        /// </summary>
        public static void Register()
        {
            if (registered)
            {
                return;
            }
            registered = true;
            // Scenes are registered as factories and built only when they are loaded. Scene 0 has
            // no wiring, so it is filled as soon as it is built.
            SceneManager.Register(0, () => new Builder(SCENE0).FillAll());
            SceneManager.Register(1, BuildScene1);
            // Lines are grouped by their first path segment, splitting on '/' or ' '. All
            // "HexCellPrefab3D..." lines make one prefab, and "ResourceCollectorPrefab/Cargo"
            // makes a bare ResourceCollectorPrefab root with a single Cargo child.
            foreach (IGrouping<string, string> prefab in PREFABS.GroupBy(_line => _line.Split('/', ' ')[0]))
            {
                // Each factory keeps its own group, so a prefab is built from scratch, lines and
                // filling included, every time the factory runs.
                Resources.Register(prefab.Key, () => BuildPrefab(prefab.Key, prefab.ToArray()));
            }
            // Every file directly in the Resources folder beside the program becomes a TextAsset
            // under its file name without the extension. The file is read when the asset is
            // loaded, not here.
            foreach (string file in Directory.GetFiles(System.IO.Path.Combine(AppContext.BaseDirectory, "Resources")))
            {
                Resources.Register(System.IO.Path.GetFileNameWithoutExtension(file), () => new TextAsset(File.ReadAllText(file)));
            }
            // Enum.GetValues includes every member, Count among them. With T terrain values and B
            // building values this makes 1 + T × (B + 1) names, e.g. 3 terrains and 4 buildings
            // give 16.
            List<string> meshes = new List<string> { "Undiscovered" };
            foreach (TerrainType terrain in Enum.GetValues(typeof(TerrainType)))
            {
                meshes.Add(terrain.ToString());
                foreach (BuildingType building in Enum.GetValues(typeof(BuildingType)))
                {
                    meshes.Add(terrain + "_" + building);
                }
            }
            foreach (string mesh in meshes)
            {
                // Each look is a bare GameObject named after it with a MeshRenderer; its name is
                // all that tells one look from another.
                Resources.Register(mesh, () => new GameObject(mesh).AddComponent<MeshRenderer>().gameObject);
            }
        }

        static Object BuildPrefab(string _name, string[] _lines)
        {
            // The group key is also the first segment of every line, so the root is always in
            // Objects.
            Builder builder = new Builder(_lines).FillAll();
            GameObject root = builder.Objects[_name];
            if (_name.EndsWith("SpritePrefab"))
            {
                // Runs after filling, because Filler only touches game components and
                // SpriteRenderer is not one. For example "LogSpritePrefab" gets a Sprite named
                // "Log".
                root.GetComponent<SpriteRenderer>().sprite = new Sprite { name = _name.Replace("SpritePrefab", string.Empty) };
            }
            return root;
        }

        /// <summary>
        /// Adds generated lines to SCENE1, wires the toggle group, fills every tree, and only then
        /// adds the click handlers, because the handlers read components from the finished objects.
        /// </summary>
        static void BuildScene1()
        {
            // one HUD entry per resource the game counts in totals
            IEnumerable<string> resources = Enum.GetValues(typeof(ResourceType)).Cast<ResourceType>()
                .Where(_type => _type != ResourceType.Count && ResourceTools.VIRTUAL_RESOURCES[(int)_type])
                .Select(_type => "UI/HUD/Resources/" + _type + " ResourceView Type=" + _type);
            // one button per build option of the selected cell, at most one per building type
            IEnumerable<string> options = Enumerable.Range(0, (int)BuildingType.Count)
                .Select(_i => "UI/CellContextAction/Options/Option" + _i + " Button AdaptiveBuildCommandButton Index=" + _i);
            // Lines run in order, so the generated lines come after SCENE1's. Type= is set on the
            // ResourceView and Index= on the AdaptiveBuildCommandButton that was added just before
            // it. Enumerable.Range makes Index run from 0 to BuildingType.Count − 1.
            Builder b = new Builder(SCENE1.Concat(resources).Concat(options));
            // Set by hand because Toggle is not a game component, so Filler would never fill its
            // group.
            b.Get<Toggle>("UI/Views/GlobalBuildListView/ListContainer/Element/toggle").group =
                b.Get<ToggleGroup>("UI/Views/GlobalBuildListView/toggleGroup");
            // Fills each parentless tree after all lines are in, so name lookups see the whole
            // scene. UI, CameraController, GameController and the other roots are each filled
            // once.
            b.FillAll();

            // the click handlers the scene wires to buttons that have no code of their own
            b.OnClick("UI/HUD/Prestige/ResetHider/ResetButton", () => Ui.Show(b.Get<ResetGameUiView>("UI/Views/ResetGameUiView")));
            // The method group is bound now to the filled GuideQuestHudUiView instance.
            b.OnClick("UI/HUD/GuideQuests", b.Get<GuideQuestHudUiView>("UI/HUD/GuideQuests").ShowOverview);
            // The same button opens the global build list, or hides it when it is already the
            // current view.
            b.OnClick("UI/HUD/Menu/Build", () =>
            {
                if (Ui.CurrentView is GlobalBuildListView)
                {
                    Ui.HideGlobalBuildMenuIfActive();
                }
                else
                {
                    Ui.ShowGlobalBuildListView();
                }
            });
            b.OnClick("UI/CellContextAction/buildButton", () => Ui.Show(b.Get<ContextBuildListView>("UI/Views/ContextBuildListView")));
            b.OnClick("UI/HUD/Menu/Upgrade", () => Ui.ShowUpgradeView(0f));
            b.OnClick("UI/HUD/Menu/Destroy", () => Ui.Show(b.Get<DestroyBuildingView>("UI/Views/DestroyBuildingView")));
            b.OnClick("UI/HUD/Menu/BuildConfirm", () =>
            {
                // builds the type chosen in the build list on the selected cell
                ViewModelContext viewModel = Contexts.sharedInstance.viewModel;
                // With no build type chosen, the click does nothing.
                if (viewModel.hasSelectedBuildTypeForConstruction)
                {
                    Contexts.sharedInstance.input.CreateEntity().AddBuildInputCommand(viewModel.selectedBuildTypeForConstruction.Type, 1, false);
                }
            });
            b.OnClick("UI/HUD/Menu/ResourceLink", () => Ui.Show(b.Get<ResourceLinkView>("UI/Views/ResourceLinkView")));
            b.OnClick("UI/HUD/DevMenu", () => Ui.Show(b.Get<DmView>("UI/Views/DmView")));
            // Bound to the ShareSaveGame instance on the same object as the button.
            b.OnClick("UI/Views/DmView/ShareSave", b.Get<ShareSaveGame>("UI/Views/DmView/ShareSave").Share);
        }

        static UiController Ui
        {
            // The singleton is resolved each time a handler runs, not when it is wired, so a
            // UiController made after wiring is still the one reached.
            get { return Singleton<UiController>.Instance; }
        }

        /// <summary>
        /// Turns lines into GameObjects keyed by their full path, making missing parents as it
        /// goes.
        /// </summary>
        sealed class Builder
        {
            /// <summary>
            /// Built once on the first lookup and shared by every builder.
            /// </summary>
            static Dictionary<string, Type> s_Types;

            /// <summary>
            /// Holds every object made, including parents that appear only inside a longer path.
            /// Keys are paths without the '!'.
            /// </summary>
            public readonly Dictionary<string, GameObject> Objects = new Dictionary<string, GameObject>();

            public Builder(IEnumerable<string> _lines)
            {
                foreach (string line in _lines)
                {
                    Line(line);
                }
            }

            public T Get<T>(string _path)
            {
                // A path that was never made throws KeyNotFoundException.
                return Objects[_path].GetComponent<T>();
            }

            public void OnClick(string _path, UnityAction _action)
            {
                // AddListener appends, so any listener the button already has is kept and runs as
                // well.
                Get<Button>(_path).onClick.AddListener(_action);
            }

            public Builder FillAll()
            {
                // Only parentless objects are passed in, because Filler.Fill covers the whole tree
                // below each one.
                foreach (GameObject go in Objects.Values.Where(_go => _go.transform.parent == null))
                {
                    Filler.Fill(go);
                }
                return this;
            }

            /// <summary>
            /// Makes a path and, recursively, its missing ancestors. On a fresh builder
            /// "UI/Views/DmView/ShareSave" makes UI, UI/Views, UI/Views/DmView and then ShareSave;
            /// a path that already exists is returned unchanged.
            /// </summary>
            GameObject Make(string _path)
            {
                if (Objects.TryGetValue(_path, out GameObject go))
                {
                    return go;
                }
                int slash = _path.LastIndexOf('/');
                go = new GameObject(_path.Substring(slash + 1));
                if (slash >= 0)
                {
                    // The parent is made, or found, before the child is added to it; SetParent
                    // with false keeps the child's local values.
                    Transform parent = Make(_path.Substring(0, slash)).transform;
                    go.transform.SetParent(parent, false);
                    if (parent is RectTransform)
                    {
                        go.AddComponent<RectTransform>();
                    }
                }
                Objects[_path] = go;
                return go;
            }

            void Line(string _line)
            {
                string[] tokens = _line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                // The '!' is trimmed so the key matches plain references to the same path in other
                // lines.
                GameObject go = Make(tokens[0].TrimEnd('!'));
                Component last = null;
                foreach (string token in tokens.Skip(1))
                {
                    // '#' is tested first, so a tag token is never read as Field=Value.
                    int eq = token.IndexOf('=');
                    if (token.StartsWith("#"))
                    {
                        TutorialUiTarget target = go.AddComponent<TutorialUiTarget>();
                        target.UiTag = token.Substring(1);
                        // The tutorial target becomes the last component, so a Field=Value after
                        // it sets one of its fields.
                        last = target;
                    }
                    else if (eq < 0)
                    {
                        // Any other token without '=' adds the component class of that exact name.
                        last = go.AddComponent(TypeNamed(token));
                    }
                    else
                    {
                        // The pair goes to the most recently added component; pos, rot and tag go
                        // to the object instead.
                        Set(go, last, token.Substring(0, eq), token.Substring(eq + 1));
                    }
                }
                if (tokens[0].EndsWith("!"))
                {
                    // The object is made inactive only after all its components are added.
                    go.SetActive(false);
                }
            }

            static void Set(GameObject _go, Component _component, string _key, string _value)
            {
                switch (_key)
                {
                    case "pos":
                        // Relative to the parent: WorldCam's pos=0,10,-6 is measured from Pivot.
                        _go.transform.localPosition = Vector(_value);
                        break;
                    case "rot":
                        // Euler angles in degrees, e.g. rot=60,0,0 tilts the camera down by 60
                        // degrees.
                        _go.transform.localEulerAngles = Vector(_value);
                        break;
                    case "tag":
                        _go.tag = _value;
                        break;
                    default:
                        // Without DeclaredOnly, GetField still leaves out private fields declared
                        // on base classes. An unknown key, or a Field=Value before any component,
                        // ends in an exception.
                        FieldInfo field = _component.GetType().GetField(_key, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                        // Enum.Parse accepts a comma list of names and combines them with bitwise
                        // OR. Other values go through Convert.ChangeType with the invariant
                        // culture, so "Index=3" becomes the int 3 and decimals use '.'.
                        field.SetValue(_component, field.FieldType.IsEnum
                            ? Enum.Parse(field.FieldType, _value)
                            : Convert.ChangeType(_value, field.FieldType, CultureInfo.InvariantCulture));
                        break;
                }
            }

            static Vector3 Vector(string _value)
            {
                // Expects three comma-separated floats: extra values are ignored, and fewer throw
                // when the missing index is read.
                float[] v = _value.Split(',').Select(_s => float.Parse(_s, CultureInfo.InvariantCulture)).ToArray();
                return new Vector3(v[0], v[1], v[2]);
            }

            /// <summary>
            /// Component classes of the game and of the stand-ins by class name.
            /// </summary>
            static Type TypeNamed(string _name)
            {
                if (s_Types == null)
                {
                    s_Types = new Dictionary<string, Type>();
                    // Takes classes from both the game's assembly and the assembly that defines
                    // GameObject, so a line can name either kind.
                    foreach (Type t in typeof(GameController).Assembly.GetTypes().Concat(typeof(GameObject).Assembly.GetTypes()))
                    {
                        // Only concrete, non-generic component classes can be named.
                        if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition)
                        {
                            // a name two classes share maps to null and is refused below
                            s_Types[t.Name] = s_Types.ContainsKey(t.Name) ? null : t;
                        }
                    }
                }
                // An unknown name, or a name two classes share, throws an ArgumentException that
                // names it.
                if (!s_Types.TryGetValue(_name, out Type type) || type == null)
                {
                    throw new ArgumentException("No single component class named " + _name);
                }
                return type;
            }
        }
    }
}
