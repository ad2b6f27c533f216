/*
 * Holds an inspector-assigned text component for a coordinate label.
 */
using TMPro;
using UnityEngine;

namespace Code.Features
{
    public class SelectedCellCoordinateView : MonoBehaviour
    {
        public TextMeshProUGUI CoordText;
    }
}
