// Stand-in for CodeStage's Advanced FPS Counter (CodeStage.AdvancedFPSCounter.AFPSCounter and CountersData.FPSCounterData: frame-rate statistics), written from the game's callers.
using CodeStage.AdvancedFPSCounter.CountersData;
using UnityEngine;

namespace CodeStage.AdvancedFPSCounter
{
    /// <summary>
    /// Measures every frame. Instance is the counter in the scene, or one made on first use and kept across scenes.
    /// </summary>
    public class AFPSCounter : MonoBehaviour
    {
        private static AFPSCounter instance;

        public FPSCounterData fpsCounter = new FPSCounterData();

        public static AFPSCounter Instance
        {
            get
            {
                if (instance == null)
                {
                    var host = new GameObject("AFPSCounter");
                    DontDestroyOnLoad(host);
                    instance = host.AddComponent<AFPSCounter>();
                }
                return instance;
            }
        }

        private void Awake()
        {
            instance = this;
        }

        /// <summary>
        /// This stub only feeds each frame into the statistics and draws nothing, unlike the
        /// Advanced FPS Counter, which also shows its readings on screen.
        /// </summary>
        private void Update()
        {
            fpsCounter.AddFrame(Time.deltaTime);
        }
    }
}

namespace CodeStage.AdvancedFPSCounter.CountersData
{
    /// <summary>
    /// The average frame rate since ResetAverage, and the lowest and highest since ResetMinMax after skipping
    /// minMaxIntervalsToSkip frames; the milliseconds are kept when MinMaxMilliseconds is set.
    /// </summary>
    public class FPSCounterData
    {
        public int minMaxIntervalsToSkip;
        public bool MinMaxMilliseconds;

        private double averageSum;
        private int averageCount;
        private int skipped;
        private bool hasMinMax;

        public float LastAverageValue { get; private set; }
        public float LastAverageMillisecondsValue { get; private set; }
        public int LastMinimumValue { get; private set; }
        public int LastMaximumValue { get; private set; }
        public float LastMinMillisecondsValue { get; private set; }
        public float LastMaxMillisecondsValue { get; private set; }

        public void ResetAverage()
        {
            averageSum = 0;
            averageCount = 0;
            LastAverageValue = 0;
            LastAverageMillisecondsValue = 0;
        }

        /// <summary>
        /// The stub ignores _withoutUpdate. In the Advanced FPS Counter, that argument decides
        /// whether the shown counter text is refreshed right after the reset.
        /// </summary>
        public void ResetMinMax(bool _withoutUpdate = false)
        {
            skipped = 0;
            hasMinMax = false;
            LastMinimumValue = 0;
            LastMaximumValue = 0;
            LastMinMillisecondsValue = 0;
            LastMaxMillisecondsValue = 0;
        }

        internal void AddFrame(float _deltaTime)
        {
            if (_deltaTime <= 0f)
            {
                return;
            }
            var fps = 1f / _deltaTime;
            averageSum += fps;
            averageCount++;
            LastAverageValue = (float)(averageSum / averageCount);
            LastAverageMillisecondsValue = 1000f / LastAverageValue;

            if (skipped < minMaxIntervalsToSkip)
            {
                skipped++;
                return;
            }
            var rounded = (int)System.Math.Round(fps);
            if (!hasMinMax || rounded < LastMinimumValue)
            {
                LastMinimumValue = rounded;
                LastMinMillisecondsValue = MinMaxMilliseconds ? _deltaTime * 1000f : 0f;
            }
            if (!hasMinMax || rounded > LastMaximumValue)
            {
                LastMaximumValue = rounded;
                LastMaxMillisecondsValue = MinMaxMilliseconds ? _deltaTime * 1000f : 0f;
            }
            hasMinMax = true;
        }
    }
}
