using UnityEngine.SceneManagement;

public enum GameState { Loading, Menu, Action }

public class StateManager {
	public RootBase CurrentRoot;

	public void SetState(GameState state) {
		if (CurrentRoot != null) {
			CurrentRoot.Unload();
		}
		SceneManager.LoadScene(state.ToString());
	}
}
