/// <summary>
/// Each notice kind is a distinct single bit, so values can be combined into masks.
/// </summary>
enum NoticeType
{
	NT_CenterNotice = 0x01,
	NT_RollNotice = 0x02,
	NT_SystemChat = 0x04,
	NT_RoomChat = 0x08,
	NT_AssistChat = 0x10
}
