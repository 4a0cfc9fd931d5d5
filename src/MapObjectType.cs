/*
 * Kinds of map object: item is 0, collect is 1 and enemy is 2.
 */
using UnityEngine;

public enum MapObjectType
{
    ItemObject = 0,
    CollentObject = 1,
    EnemyObject = 2,
}
