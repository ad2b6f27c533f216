using System;
using TouchScript.Gestures;
using UnityEngine;

namespace Code
{
    /// <summary>
    /// Turns a tap on the world into a WorldTouchInput at the tapped point on the ground plane;
    /// GridInputProcessor finds the cell under it.
    /// </summary>
    [RequireComponent(typeof(TapGesture))]
    public class WorldTapInput : MonoBehaviour
    {
        private void OnEnable()
        {
            GetComponent<TapGesture>().Tapped += OnTapped;
        }

        private void OnDisable()
        {
            GetComponent<TapGesture>().Tapped -= OnTapped;
        }

        private void OnTapped(object _sender, EventArgs _args)
        {
            var ray = Camera.main.ScreenPointToRay(GetComponent<TapGesture>().ScreenPosition);
            float distance;
            if (new Plane(Vector3.up, Vector3.zero).Raycast(ray, out distance))
            {
                Contexts.sharedInstance.input.CreateEntity().AddWorldTouchInput(ray.GetPoint(distance));
            }
        }
    }
}
