/*
 * Second step of the chain: each Update names SeqCharSelect as the next step.
 */
using System.Runtime.Serialization.Formatters;
using UnityEngine;

namespace SceneCharSelect
{
    public class SeqInit : Library.SequenceBase
    {
        public override void Init()
        {
            base.Init();
        }

        public override void Update()
        {
            nextSeq = new SeqCharSelect();
        }
    }
}
