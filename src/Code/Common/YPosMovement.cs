using System;
using UnityEngine;

namespace Code.Common
{
    /// <summary>
    /// Bobbing motion (water): reports a vertical offset every frame through ValueChanged. The
    /// phase follows the world position, so neighbouring tiles do not move in step.
    /// </summary>
    public class YPosMovement : MonoBehaviour
    {
        public event Action<float> ValueChanged;

        [SerializeField] private float amplitude = 0.03f;
        [SerializeField] private float speed = 1.5f;

        private void Update()
        {
            var position = transform.position;
            var phase = position.x * 0.7f + position.z * 0.4f;
            ValueChanged?.Invoke(Mathf.Sin(Time.time * speed + phase) * amplitude);
        }
    }
}
