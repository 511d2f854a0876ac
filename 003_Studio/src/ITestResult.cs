/// <summary>
/// Read-only view of one test run: outcome state, message, names, id, success flag, duration and
/// stack trace.
/// </summary>
public interface ITestResult
{
    UnityTest.TestResultState ResultState { get; }
    string Message { get; }
    bool Executed { get; }
    string Name { get; }
    string FullName { get; }
    string Id { get; }
    bool IsSuccess { get; }
    double Duration { get; }
    string StackTrace { get; }
}
