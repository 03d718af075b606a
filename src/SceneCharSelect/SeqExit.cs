/*
 * Sequence step with no overrides, so all of its behaviour comes from SequenceBase.
 */
namespace SceneCharSelect
{
    public class SeqExit : Library.SequenceBase
    {
    }
}
