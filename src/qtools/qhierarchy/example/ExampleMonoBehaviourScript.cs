/*
 * Holds three public fields of different types and has no behaviour.
 */
using UnityEngine;

namespace qtools.qhierarchy.example
{
	public class ExampleMonoBehaviourScript : MonoBehaviour 
	{
		public GameObject gameObjectProperty;
		public Transform transformProperty;
		public string stringProperty;
	}
}
