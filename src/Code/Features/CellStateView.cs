/*
 * Per-cell UI panel that shows production progress, storage fill, the produced resource icon and
 * the stored amount. A tap on the production area becomes a collect command for the panel's cell.
 * CreateCellStateUiSystem moves the ChangedOften and ChangedNotSoOften objects under separate
 * canvases. Because of that, this view switches those objects on and off, and destroys them, in
 * step with its own lifecycle. A tap reads the cell entity stored by SetData.
 */
using System;
using Code.Lib;
using Code.Tools;
using Code.UI;
using Gamelogic.Grids2;
using TMPro;
using TouchScript.Gestures;
using UnityEngine;
using UnityEngine.UI;

namespace Code.Features
{
    public class CellStateView : UiViewMonoBehaviour
    {
        [SerializeField] private Image storageProgress;
        [SerializeField] private Image productionProgress;
        [SerializeField] private Image resourceIcon;
        [SerializeField] private TextMeshProUGUI storedResources;
        [SerializeField] private GameObject productionInfoRoot;

        public GameObject[] ChangedOften;
        public GameObject[] ChangedNotSoOften;

        private GameEntity cellEntity;
        private CameraController cameraController;
        private TransformGesture transformGesture;

        private void Start()
        {
            // The gesture is added at runtime and copies its settings from the shared host's
            // gesture. It is then passed to the camera controller through Hook, so drags that
            // start on the panel also reach the camera controller.
            transformGesture = productionInfoRoot.AddComponent<TransformGesture>();
            productionInfoRoot.gameObject.SetActive(true);
            CloneTranformGesture();
            productionInfoRoot.GetComponent<TapGesture>().Tapped += OnProductionTapped;
        }


        /// <summary>
        /// Clone the settings of the shared TransformGesture and hook the copy to the camera controller.
        /// </summary>
        private void CloneTranformGesture()
        {
            TransformGesture gesture = Singleton<TransformGestureHost>.Instance.GetComponent<TransformGesture>();
            transformGesture.Projection = gesture.Projection;
            transformGesture.ProjectionPlaneNormal = gesture.ProjectionPlaneNormal;
            transformGesture.Type = gesture.Type;
            transformGesture.MinScreenPointsDistance = gesture.MinScreenPointsDistance;
            transformGesture.ScreenTransformThreshold = gesture.ScreenTransformThreshold;
            cameraController = Singleton<CameraController>.Instance;
            cameraController.Hook(transformGesture);
        }

        private void OnProductionTapped(object _sender, EventArgs _eventArgs)
        {
            // Sends the cell's grid position to the input context as a collect command, for input
            // systems to handle.
            Contexts.sharedInstance.input.CreateEntity().AddCollectInputCommand(cellEntity.GetCellPosition());
        }

        private void OnEnable()
        {
            // These objects live under other canvases, so they don't follow this object's
            // activation and must be toggled here.
            foreach (GameObject child in ChangedOften)
            {
                child.SetActive(true);
            }

            foreach (GameObject child in ChangedNotSoOften)
            {
                child.SetActive(true);
            }
        }

        private void OnDisable()
        {
            foreach (GameObject child in ChangedOften)
            {
                child.SetActive(false);
            }

            foreach (GameObject child in ChangedNotSoOften)
            {
                child.SetActive(false);
            }
        }

        private void OnDestroy()
        {
            // Unhooks only if both objects still exist; Unity's bool check is false for destroyed
            // objects.
            if (cameraController && transformGesture)
            {
                cameraController.Unhook(transformGesture);
            }

            // These objects were moved to other parents, so they would outlive this view unless
            // destroyed here.
            foreach (GameObject child in ChangedOften)
            {
                GameObject.Destroy(child);
            }

            foreach (GameObject child in ChangedNotSoOften)
            {
                GameObject.Destroy(child);
            }
        }

        public void SetData(GameEntity _cellEntity)
        {
            cellEntity = _cellEntity;
        }

        public bool ProductionInfoVisible
        {
            get => productionInfoRoot.gameObject.activeSelf;
            set => productionInfoRoot.gameObject.SetActive(value);
        }

        public void SetProductionProgress(float _v)
        {
            productionProgress.fillAmount = _v;
        }

        public void SetStorageFulness(float _v)
        {
            storageProgress.fillAmount = _v;
            // A value of 0 gives pure green, 1 gives pure red and 0.5 an even mix, so the bar
            // turns red as storage fills.
            Color color = Color.Lerp(Color.green, Color.red, _v);
            storageProgress.color = color;
        }

        public void SetStoredResourceAmount(double _d)
        {
            storedResources.text = _d.ToIdleNum();
        }

        public void SetProductionType(ResourceType _resourceType)
        {
            // ResourceType.Count acts as a no-resource value and hides the icon.
            if (_resourceType == ResourceType.Count)
            {
                resourceIcon.gameObject.SetActive(false);
            }
            else
            {
                Sprite sprite = _resourceType.ResTypeToSprite();
                resourceIcon.sprite = sprite;
                if (!resourceIcon.gameObject.activeSelf)
                {
                    resourceIcon.gameObject.SetActive(true);
                }
            }
        }
    }
}
