/*
 * Contract for a named state with an entry check, enter, exit and update hooks.
 */
namespace Framework {
	public interface IFSMState {
		string Name { get; }

		bool TryEnter(params object[] param);
		
		void OnEnter(params object[] param);

		void OnExit();

		void Update();
	}
}
