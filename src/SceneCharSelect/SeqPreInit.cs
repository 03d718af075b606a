/*
 * First step of the character-select chain; its Update hands over to SeqInit.
 */
namespace SceneCharSelect
{
    public class SeqPreInit : Library.SequenceBase
    {
        public override void Init()
        {
        }

        public override void Update()
        {
            nextSeq = new SeqInit();
        }
    }
}
