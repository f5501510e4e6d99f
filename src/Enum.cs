/// <summary>
/// ENUM_RENDER_TYPE gives four explicit values, 0 to 3, for rendering relative to a panel.
/// GuideBubbleType lists guide bubble targets, numbered implicitly from 0 in declaration order.
/// </summary>
public enum ENUM_RENDER_TYPE
{
    /// <summary>
    /// Zero, so this is also the value of an unset field of this type.
    /// </summary>
    E_FIXED_VALUE = 0,
    E_HIGHER_THAN_PANEL = 0x1,
    E_LOWER_THAN_PANEL = 0x2,
    E_INVALID = 0x3,
}

public enum GuideBubbleType
{
    WorldMap,
    PlayerInfoCardBackground,
    WorldMapLife,
    HeadBar,
    EnableVoice,
    EnableSpeak,
    RoomHelp,
    RoomRhythmSetting,
    ChatBar,
    BilliardsForce,
    BilliardsRotation,
    BilliardsBallRotation,
    BallEliminateForce,
    BasketBallForce,
    BounceForce,
    RoomBounceCombatSetting,
    BounceCombatIngameJumpForce,
    BounceCombatIngameShootForce,
    BounceCombatGameJumpForce,
    BounceCombatGameShootForce,
    RoomDevilCardSetting,
    RoomIngameSetting,
    EliminateGameModeSetting,
    BilliardsGameModeSetting,
    BasketBallGameModeSetting,
    FastBounceIngameJumpForce,
    FastBounceGameJumpForce,
    StoryGuide,
    Mission,
    WorldMapGameIn,
    BounceGameIn,
    CreateRoom,
    StartGame,
    BounceGameModeSetting,
    BounceCombatGameModeSetting,
    CarRaceGameModeSetting,
    FastBounceGameModeSetting,
    RunGameModeSetting,
    RunGenster,
    RunGensterIngame,
    /// <summary>
    /// Declared last, so its value is 40, and inserting entries above it shifts this value and any
    /// stored numbers.
    /// </summary>
    BounceCombatGameJumpForce2,
}
