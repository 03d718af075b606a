/*
 * A button with only the inherited press offset, sound and collider handling.
 */
using UnityEngine;


namespace Common
{
	public class BtnSE : Lib.NewButtonManager
	{
	}
}
