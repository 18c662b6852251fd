// Stand-in for PlayMaker's FsmStateAction: the base of a state's actions; Finish records that the action finished.
namespace HutongGames.PlayMaker
{
	public abstract class FsmStateAction
	{
		// Set by Finish. No state machine runs here: whoever enters the state calls OnEnter, then OnExit.
		public bool Finished { get; private set; }

		// Called when the state is entered; the base action does nothing.
		public virtual void OnEnter()
		{
		}

		// Called when the state is left; the base action does nothing.
		public virtual void OnExit()
		{
		}

		public void Finish()
		{
			Finished = true;
		}
	}
}
