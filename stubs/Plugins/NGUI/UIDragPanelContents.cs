// Stands in for NGUI 2.x (the UI asset-store package): UIDragPanelContents, put on an
// item so that dragging it drags its panel. It keeps which panel that is.
using UnityEngine;

public class UIDragPanelContents : MonoBehaviour
{
	public UIDraggablePanel draggablePanel;
}
