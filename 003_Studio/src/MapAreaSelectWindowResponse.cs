/*
 * Holds an area-select window's open and close callbacks, both no-ops by default.
 */
using UnityEngine;

public class MapAreaSelectWindowResponse {
    public enum Reply
    {
        Close,
        JumpArea,
    }
    public System.Action eventOpend =
        () => {	};
    public System.Action<Reply> eventClosed =
        (Reply rep) => {};
}
