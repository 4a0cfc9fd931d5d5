using UnityEngine;

/// <summary>
/// Centres a grid on its parent: the grid moves by half the span of its active children, so
/// one button sits in the middle and two sit either side of it.
/// </summary>
public static class UICenterGrid
{
    public static void CenterGrid(UIGrid grid)
    {
        int count = 0;
        foreach (Transform child in grid.transform) {
            if (child.gameObject.activeSelf) {
                count++;
            }
        }
        Vector3 pos = grid.transform.localPosition;
        grid.transform.localPosition = new Vector3(pos.x, Mathf.Max(0, count - 1) * grid.cellHeight / 2f, pos.z);
    }
}
