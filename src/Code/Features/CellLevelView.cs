/*
 * Unity component holding the text label that shows a cell's level number.
 */
using TMPro;
using UnityEngine;

namespace Code.Features
{
    public class CellLevelView : MonoBehaviour
    {
        public TextMeshProUGUI Text;
    }
}
