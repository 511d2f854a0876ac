/// <summary>
/// Contract for any object that can be told to close itself.
/// </summary>
public interface IClosable
{
    void Close();
}
