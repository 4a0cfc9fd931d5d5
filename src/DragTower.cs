/*
 * Keeps one static flag, shared by all instances, marking a tower drag; OnDrag sets it and only
 * SetDragingTower clears it.
 */
using UnityEngine;

public class DragTower : MonoBehaviour 
{
    static bool m_bDragingTower = false;

    public static bool GetDragingTower()
    {
        return m_bDragingTower;
    }

    public static void SetDragingTower(bool isDragging)
    {
        m_bDragingTower = isDragging;
    }

	void OnDrag(Vector2 delta)
	{
		if( false == m_bDragingTower )
		{
            m_bDragingTower = true;
		}
	}
}
