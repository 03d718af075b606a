/*
 * A plain button that adds nothing to the inherited press behaviour.
 */
using UnityEngine;

namespace Common
{
	public class MyButton : Lib.NewButtonManager
	{
	}
}
