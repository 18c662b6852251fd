// Stand-in for NGUI's UIPanel: the component that draws the widgets below it; here only `enabled` (from Behaviour) is used.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
}
