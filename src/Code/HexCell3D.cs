/*
 * Renders one hex grid cell in 3D and drives its look and height from game state. SetType and
 * SetBuilding restart the UpdateMesh coroutine, which builds a prefab name from terrain and
 * building, loads it once through Resources into a static cache shared by all cells, spawns it
 * under meshRoot and scales it in. Each spawned mesh gets a HexCellVisibilityView that reports
 * camera visibility back through VisibilityChanged, and a cell whose mesh is still pending is
 * rebuilt when it comes into view. Selection, highlight and darkening are pushed to the active
 * renderer through one reused MaterialPropertyBlock. Height is originalPosition.y plus yOffset.y,
 * plus 0.1 when selected, and is either tweened or set at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Code.Features;
using DG.Tweening;
using Gamelogic.Extensions;
using Gamelogic.Grids;
using Gamelogic.Grids2;
using Code.Tools;
using TMPro;
using UnityEngine;
using Code.Common;

namespace Code
{
    public class HexCell3D : MonoBehaviour {
        [SerializeField] private GameObject[]           meshes;
        [SerializeField] private SpriteRenderer         resourceIcon;       
        [SerializeField] private GameObject             resourceIconParent;
        [SerializeField] private GameObject             meshRoot;
        [SerializeField] private MultiSpriteProgressbar multiSpriteProgress;
        [SerializeField] private TextMeshPro            missingAssetText;
        [SerializeField] private Color                  selectionColor;

        /// <summary>
        /// Prefabs cached by mesh name across every cell; only successful loads are stored, so a
        /// missing asset is requested again on each rebuild.
        /// </summary>
        private static readonly Dictionary<string, GameObject> MESH_DICT = new Dictionary<string, GameObject>();
        
        /// <summary>
        /// Count serves as the "nothing set" value for both fields: a terrain of Count yields the
        /// "Undiscovered" mesh, and a building of Count leaves the building suffix off the mesh
        /// name.
        /// </summary>
        private BuildingType buildingType = BuildingType.Count;
        private TerrainType terrainType = TerrainType.Count;

        private bool            selected        = false;
        private bool            highlighted     = false;
        private bool            darkened        = false;
        private bool            moredarkened     = false;
        private bool            invalidBuildSelection   = false;
        
        private MeshRenderer    activeRenderer;

        /// <summary>
        /// Only the y component is read; it is set by RememberPosition and overwritten by SetType
        /// (-0.05 for water, 0 otherwise).
        /// </summary>
        [NonSerialized]
        private Vector3         originalPosition;

        /// <summary>
        /// Only y is used, as an extra height set through SetHeight and added to every height
        /// target.
        /// </summary>
        private Vector3         yOffset;
        
        private Tweener         moveTween;
        private Coroutine       updateMeshCoroutine = null;
        private GridPoint2      gridPos;
        private Color           flashColor;
        private GameEntity      cellEntity;
        /// <summary>
        /// False from a type or building change until UpdateMesh has spawned the new mesh;
        /// VisibilityChanged uses it to decide whether a rebuild is still owed.
        /// </summary>
        private bool            hasMesh;
        /// <summary>
        /// Starts false, so UpdateMesh exits at once until the first VisibilityChanged(true)
        /// arrives.
        /// </summary>
        private bool            isVisible;

        private MaterialPropertyBlock propBlock;


        public void Awake()
        {
            // Removes any children placed in the prefab so that meshRoot only ever holds the mesh
            // spawned by UpdateMesh.
            resourceIconParent.gameObject.SetActive(false);
            if (meshRoot.transform.childCount > 0)
            {
                meshRoot.transform.DestroyChildren();
            }
            propBlock = new MaterialPropertyBlock();
        }

        public void SetCellEntity(GameEntity _cell)
        {
            cellEntity = _cell;
        }
        
        public void SetType(TerrainType _type)
        {
            if (_type == terrainType)
            {
                return;
            }

            terrainType = _type;
            // Stopping the running build keeps an older run, still waiting on a load, from
            // finishing later and replacing the newer mesh.
            if (updateMeshCoroutine != null)
            {
                StopCoroutine(updateMeshCoroutine);                
            }

            hasMesh = false;

            // StartCoroutine needs an active object; when inactive, hasMesh stays false and the
            // mesh is built later from VisibilityChanged.
            if (gameObject.activeInHierarchy)
            {
                updateMeshCoroutine = StartCoroutine(UpdateMesh());    
            }
            
            // Water sits 0.05 lower; only other terrain snaps to its height here, so a water cell
            // takes its new height on the next tween or snap.
            if (_type == TerrainType.Water)
            {
                originalPosition.y = -0.05f;
            }
            else
            {
                originalPosition.y = 0f;
                SetToTargetHeight();
            }
        }

        public void SetBuilding(BuildingType _type)
        {
            // None and Count are treated alike so the mesh name never gets a building suffix for
            // an empty building.
            if (_type == BuildingType.None)
            {
                _type = BuildingType.Count;
            }
            buildingType = _type;
            
            if (updateMeshCoroutine != null)
            {
                StopCoroutine(updateMeshCoroutine);
            }
            
            hasMesh = false;
            
            if (gameObject.activeInHierarchy)
            {
                updateMeshCoroutine = StartCoroutine(UpdateMesh());
            }
        }

        public void SetHeight(float _height)
        {
            // Only a real change starts a tween, so repeated calls with the same height do not
            // restart the movement.
            if (Math.Abs(_height - yOffset.y) > Mathf.Epsilon)
            {
                yOffset.y = _height;
                
                TweenToTargetHeight();
            }
        }

        IEnumerator UpdateMesh()
        {
            if (!isVisible)
            {
                yield break;
            }
            // Waiting one frame means the name is built from the fields as they stand after every
            // Set call made this frame, since each call stops the previous run.
            yield return null;
            // Example: a terrain named T with building B gives "T_B", terrain T with no building
            // gives "T", and terrain Count gives "Undiscovered".
            string meshName = string.Empty; 
            if (terrainType != TerrainType.Count)
            {
                meshName += terrainType.ToString();
                if (buildingType != BuildingType.Count)
                {
                    if (meshName.Length > 0)
                    {
                        meshName = meshName + "_";
                    }
                    meshName += buildingType.ToString();
                }
            }
            else
            {
                meshName = "Undiscovered";
            }

            // Immediate destruction clears meshRoot before the new child is added, so only one
            // mesh is ever under it.
            if (meshRoot.transform.childCount > 0)
            {
                meshRoot.transform.DestroyChildrenImmediate();
            }

            GameObject mesh = null;
            if (MESH_DICT.ContainsKey(meshName))
            {
                mesh = MESH_DICT[meshName];
            }
            else
            {
                // The coroutine resumes here once the asynchronous load completes.
                UnityEngine.ResourceRequest request = Resources.LoadAsync<GameObject>(meshName);
                yield return request;
                mesh = request.asset as GameObject;
                // A failed load falls back to meshes[0] and shows the requested name in
                // missingAssetText; the fallback is not cached.
                if (!mesh)
                {
                    mesh = meshes[0];
                    missingAssetText.gameObject.SetActive(true);
                    missingAssetText.text = meshName;
                }
                else
                {
                    MESH_DICT[meshName] = mesh;
                }
            }
            GameObject newGo = Instantiate(mesh);
            newGo.name = meshName;
            newGo.transform.SetParent(meshRoot.transform);
            newGo.transform.localPosition = Vector3.zero;
            HexCellVisibilityView visView = newGo.EnsureComponent<HexCellVisibilityView>();
            visView.Owner = this;
            // The prefab root must carry a MeshRenderer; its authored scale is saved, it starts at
            // 0.1 and ScaleIn grows it back over 0.4 seconds.
            activeRenderer = newGo.GetComponent<MeshRenderer>();
            Vector3 scale = activeRenderer.transform.localScale;
            activeRenderer.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
            
            // Runs against the new renderer, so the water movement and the current shader state
            // apply to the fresh mesh.
            SubscribeToWaterMovement();
            UpdateShader();
            
            hasMesh = true;
            ScaleIn(scale);
        }

        private void ScaleIn(Vector3 to)
        {
            if (!activeRenderer)
            {
                return;
            }

            // Completes any earlier scale tween tagged with this cell before starting the new one,
            // so two scale tweens never run on the same mesh.
            DOTween.Kill(this, true);
            activeRenderer.transform.DOScale(to, 0.4f).SetId(this);
        }

        public void VisibilityChanged(bool _b)
        {
            // Repeated notifications with the same state are ignored.
            if (isVisible == _b)
            {
                return;
            }

            isVisible = _b;
            if (_b)
            {
                // Coming into view creates the view model if needed; going out of view only
                // updates it if it already exists.
                ViewModelEntity viewModel = cellEntity.EnsureViewModel();
                viewModel.isVisible = true;
                
                if (!hasMesh)
                {
                    if (updateMeshCoroutine != null)
                    {
                        StopCoroutine(updateMeshCoroutine);    
                    }
                    updateMeshCoroutine = StartCoroutine(UpdateMesh());    
                }
                // Snaps the height without tweening, so a cell entering view appears at its target
                // height.
                SetToTargetHeight();
            }
            else
            {
                ViewModelEntity viewModel = cellEntity.GetViewModel();
                if (viewModel != null) viewModel.isVisible = false;
            }
        }

        void SubscribeToWaterMovement()
        {
            // The component is added and subscribed only when missing, so YPosChanged is attached
            // once per mesh; on non-water terrain any existing one is destroyed.
            YPosMovement yMove = activeRenderer.GetComponent<YPosMovement>();
            if (terrainType == TerrainType.Water)
            {
                if (!yMove)
                {
                    yMove = activeRenderer.gameObject.AddComponent<YPosMovement>();
                    yMove.ValueChanged += YPosChanged;
                }
                yMove.enabled = true;
            }
            else if (yMove)
            {
                Destroy(yMove);
            }
        }

        /// <summary>
        /// Moves meshRoot locally rather than the cell transform, so the bobbing does not fight the
        /// DOMoveY height tweens on the cell.
        /// </summary>
        void YPosChanged(float _f)
        {
            meshRoot.transform.SetLocalY(_f);
        }

        public bool Selected
        {
            get { return selected; }
            set
            {
                if (value == selected)
                {
                    return;
                }

                selected = value;
                TweenToTargetHeight();
                UpdateShader();
            }
        }

        public void Flash()
        {
            // A flash still running is restarted from its brightest step by resetting the counter
            // its coroutine reads; otherwise a new coroutine starts.
            if (flashProgress < FLASH_STEPS && flashProgress > 0)
            {
                flashProgress = 0;
            }
            else
            {
                flashProgress = 0;
                StartCoroutine(TweenColor());
            }
        }

        private int flashProgress;

        private const int FLASH_STEPS = 20;
        IEnumerator TweenColor()
        {
            
            while (flashProgress < FLASH_STEPS)
            {
                // The added tint fades from 0.78 grey toward black; at step 10 of 20 the factor is
                // 0.5, giving 0.39 grey.
                flashColor = Color.Lerp(new Color(0.78f, 0.78f, 0.78f), Color.black, flashProgress / (float) FLASH_STEPS);
                if (Selected)
                {
                    propBlock.SetColor("_AddColor", selectionColor + flashColor);
                }
                else
                {
                    propBlock.SetColor("_AddColor", Color.black + flashColor);
                }
                // Without a renderer the counter still advances, so the flash runs out on
                // schedule.
                if (activeRenderer)
                {
                    activeRenderer.SetPropertyBlock(propBlock);
                }
                flashProgress++;
                yield return null;
            }
        }

        void TweenToTargetHeight()
        {
            if (selected)
            {
                // Killing without completing leaves the cell where it is, so the new tween starts
                // from the current height.
                if (moveTween != null && moveTween.IsPlaying())
                {
                    moveTween.Kill(false);
                }
                // Selecting rises 0.1 above the base in 0.25 seconds with a bounce; deselecting
                // returns over 0.6 seconds after a 0.2 second delay.
                moveTween = transform.DOMoveY(originalPosition.y + 0.1f + yOffset.y, 0.25f).SetEase(Ease.OutBounce);
            }
            else
            {
                if (moveTween != null && moveTween.IsPlaying())
                {
                    moveTween.Kill(false);
                }
                moveTween = transform.DOMoveY(originalPosition.y + yOffset.y, 0.6f).SetEase(Ease.InOutBack).SetDelay(0.2f);
            }
        }

        /// <summary>
        /// Instant version of TweenToTargetHeight with the same targets.
        /// </summary>
        void SetToTargetHeight()
        {
            if (selected)
            {
                transform.SetY(originalPosition.y + 0.1f + yOffset.y);
            }
            else
            {
                transform.SetY(originalPosition.y + yOffset.y);
            }
        }

        public bool Highlight
        {
            get { return highlighted; }
            set
            {
                if (value == highlighted)
                {
                    return;
                }
                highlighted = value;
                UpdateShader();
            }
        }
        public bool Darkened
        {
            get { return darkened; }
            set
            {
                if (value == darkened)
                {
                    return;
                }
                darkened = value;
                UpdateShader();
            }
        }

        public bool MoreDarkened
        {
            get { return moredarkened; }
            set
            {
                if (value == moredarkened)
                {
                    return;
                }
                moredarkened = value;
                UpdateShader();
            }
        }

        public bool InvalidBuildTarget
        {
            get { return invalidBuildSelection; }
            set
            {
                if (value == invalidBuildSelection)
                {
                    return;
                }
                invalidBuildSelection = value;
                UpdateShader();
            }
        }

        void UpdateShader()
        {
            MeshRenderer rend = activeRenderer;
            if (!rend)
            {
                return;
            }

            // Clearing and resetting every property keeps no stale value; reusing flashColor keeps
            // a running flash's tint.
            propBlock.Clear();
            if (Highlight)
            {
                propBlock.SetFloat("_BlingStrength", 1f);
            }
            else
            {
                propBlock.SetFloat("_BlingStrength", 0f);
            }

            if (Selected)
            {
                propBlock.SetColor("_AddColor", selectionColor + flashColor);
            }
            else
            {
                propBlock.SetColor("_AddColor", Color.black + flashColor);
            }

            // The checks overwrite _Color in turn, so InvalidBuildTarget wins over MoreDarkened,
            // which wins over Darkened; InvalidBuildTarget yields (0.2, 0.08, 0.08).
            if (Darkened || MoreDarkened || InvalidBuildTarget)
            {
                if (Darkened)
                {
                    propBlock.SetColor("_Color", new Color(0.7f, 0.8f, 0.4f));
                }
                if (MoreDarkened)
                {
                    propBlock.SetColor("_Color", Color.white*0.4f);
                }
                if (InvalidBuildTarget)
                {
                    propBlock.SetColor("_Color", new Color(1f, 0.4f, 0.4f)*0.2f);
                }
            }
            else
            {
                propBlock.SetColor("_Color", Color.white);
            }
            rend.SetPropertyBlock(propBlock);
        }

        private bool MatEffectActive {
            get { return Selected || Highlight || Darkened; }
        }

        public MultiSpriteProgressbar MultiSpriteProgress
        {
            get { return multiSpriteProgress; }
        }

        public GridPoint2 GridPos
        {
            get { return gridPos; }
            set
            {
                gridPos = value;
            }
        }

        public void SetConstruction(bool _hasConstruction, Construction _construction)
        {
        }

        public void RememberPosition()
        {
            originalPosition = transform.position;
        }
        
        /// <summary>
        /// Without a spawned mesh this is a zero-size box at the origin.
        /// </summary>
        public Bounds Bounds
        {
            get
            {
                if (activeRenderer != null)
                {
                    return activeRenderer.bounds;
                }

                return default(Bounds);
            }
        }
    }

    /// <summary>
    /// Unity calls OnBecameVisible and OnBecameInvisible only on objects with a Renderer;
    /// UpdateMesh sets Owner right after adding this component.
    /// </summary>
    [RequireComponent(typeof(Renderer))]
    class HexCellVisibilityView : MonoBehaviour
    {
        public HexCell3D Owner;

        void OnBecameVisible()
        {
            Owner.VisibilityChanged(true);
        }

        void OnBecameInvisible()
        {
            Owner.VisibilityChanged(false);
        }
    }
}
