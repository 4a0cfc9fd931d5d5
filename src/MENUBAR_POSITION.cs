/*
 * Corner where a menu bar sits, numbered 0 to 3.
 */
using UnityEngine;

enum MENUBAR_POSITION
{
    MBGMenuBarPositionTopLeft = 0,
    MBGMenuBarPositionBottomLeft = 1,
    MBGMenuBarPositionTopRight = 2,
    MBGMenuBarPositionBottomRight = 3,
}
