/// <summary>
/// A chat message made by the client itself (a friend's shared quest), not received from the chat
/// server; the logs tell it apart by its type.
/// </summary>
public class ClChatMessage : SSvChatMessage
{
}
