/*
 * Enum of the compose screen's four stages, numbered 0 to 3.
 */
namespace Compose
{
    public enum ComposeSeqence
    {
        TOP,
        TRAINING,
        EVOLVE,
        JOBCHANGE
    }
}
