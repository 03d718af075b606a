/*
 * Sequence step that stays put: its Update sets no next step.
 */
using Lib;
using Library;
using UnityEngine;

namespace SceneCharSelect
{
    public class SeqCharSelect : SequenceBase
    {
        public override void Update()
        {
        }
    }
}
