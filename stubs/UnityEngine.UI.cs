// Stand-in for Unity's UI (UnityEngine.UI): a label is a component that holds its text.
using UnityEngine;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}
}
