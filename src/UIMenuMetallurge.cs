/*
 * Controller for the metallurge menu, adding nothing to MenuRootController.
 */
using UnityEngine;


public class UIMenuMetallurge : MenuRootController
{
}
