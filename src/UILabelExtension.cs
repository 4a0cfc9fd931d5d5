using UnityEngine;

namespace Extension
{
    /// <summary>
    /// UILabel helpers.
    /// </summary>
    public static class UILabelExtension
    {
        /// <summary>
        /// Printed size of the label's text in its parent's units (relative size times scale).
        /// </summary>
        public static Vector2 ActualSize(this UILabel label)
        {
            Vector2 size = label.relativeSize;
            Vector3 scale = label.cachedTransform.localScale;
            return new Vector2(size.x * scale.x, size.y * scale.y);
        }
    }
}
