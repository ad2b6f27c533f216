/*
 * Singleton that initializes the IronSource SDK for rewarded video once, first attaching the SDK's
 * event dispatcher component to this GameObject; later Init calls do nothing.
 */
using UnityEngine;

namespace Code
{
    public class IronSourceHandler : Code.Lib.Singleton<IronSourceHandler>
    {
        private bool initialized;

        public void Init()
        {
            if(!initialized)
            {
                gameObject.AddComponent<IronSourceEvents>();
                IronSource.Agent.init("YOUR_IRONSOURCE_APP_KEY", IronSourceAdUnits.REWARDED_VIDEO);
                IronSource.Agent.validateIntegration();
                initialized = true;
            }
        }
    }
}
