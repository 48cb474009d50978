/*
 * Declares the enums for square kinds, level target kinds and booster kinds, plus a struct pairing
 * a target kind with two integer values.
 */
using UnityEngine;
using DG.Tweening;


public enum SquareType
{
    NONE,
    EMPTY,
}

public enum TARGET_TYPE
{
    NONE,
    SCORE,
    ITEM,
    BREAKABLE,
    WAFFLE,
    COLLECTIBLE,
    COLUMN_ROW_BREAKER,
    BOMB_BREAKER,
    X_BREAKER,
    LOCK,
    COLORCONE,
    ROCKET,
    TOYMINE,
    ROCK_CANDY,
    EGG,
}

public enum BOOSTER_TYPE
{
    COIN,
    COLUMN_ROW_BREAKER,
    BOMB_BREAKER,
    X_BREAKER,
}

/// <summary>
/// Being a struct, each assignment copies it; color is kept as a plain int, not a Unity Color.
/// </summary>
public struct TargetMaker
{
    public TARGET_TYPE type;
    public int amount;
    public int color;
}
