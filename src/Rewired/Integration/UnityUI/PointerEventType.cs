namespace Rewired.Integration.UnityUI {
    /// <summary>
    /// Pointer type that generates the primary pointer input.
    /// </summary>
    public enum PointerEventType {
        /// <summary>
        /// Sets the PointerEventi to use a mouse as the primary pointer.
        /// </summary>
        Mouse = 0,
        /// <summary>
        /// Sets the PointerEventi to use a touch as the primary pointer.
        /// </summary>
        Touch = 1
    }
}
