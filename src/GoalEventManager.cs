using UnityEngine;




public enum Area{
    /// <summary>
    /// Top bar hit
    /// </summary>
    Top,

    /// <summary>
    /// Goal area at left
    /// </summary>
    Left,

    /// <summary>
    /// Goal area at right
    /// </summary>
    Right,

    Normal,

    CornerLeft,

    CornerRight,

    None

}

/// <summary>
/// Handlers receive whether the shot scored and which Area it reached.
/// </summary>
public delegate void GoalEvent(bool isGoal, Area area);
