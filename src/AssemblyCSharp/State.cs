/*
 * Abstract state base: Enter registers listeners, while Exit and OnDestroy remove them, so
 * subclasses override AddListeners and RemoveListeners in pairs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace AssemblyCSharp
{
	public abstract class State : MonoBehaviour
	{
		public virtual void Enter()
		{
			AddListeners();
		}

		public virtual void Exit()
		{
			RemoveListeners();
		}

		protected virtual void OnDestroy()
		{
		    RemoveListeners();
		}

		protected virtual void AddListeners()
		{
			
		}

		protected virtual void RemoveListeners()
		{

		}
		
		
		
	}
}
