/*
 * Button that cycles the input context's selected upgrade amount through 1, 10, 100 and
 * int.MaxValue (labelled "Max"), then back to 1. Each step is written back with
 * ReplaceSelectedUpgradeAmount.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Code.UI
{
    public class BuildAmountSelector : MonoBehaviour
    {
        public int Amount;
        public TextMeshProUGUI Text;

        public void Start()
        {
            var button = GetComponent<Button>();
            Text.text = Contexts.sharedInstance.input.selectedUpgradeAmount.Amount + "x";
            button.onClick.AddListener(() =>
            {
                var current = Contexts.sharedInstance.input.selectedUpgradeAmount.Amount;
                // A value outside this cycle is left unchanged but is still written back.
                if (current == 1) current = 10;
                else if (current == 10) current = 100;
                else if (current == 100) current = int.MaxValue;
                else if (current == int.MaxValue) current = 1;

                if (current == int.MaxValue)
                    Text.text = "Max";
                else
                    Text.text = current + "x";
                Contexts.sharedInstance.input.ReplaceSelectedUpgradeAmount(current);
            });
        }
    }
}
