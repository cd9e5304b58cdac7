using UnityEngine;
using UnityEngine.SceneManagement;

public class StartGameBehaviour : StateMachineBehaviour {

    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        // Loads MainMenu in Single mode as soon as this state is entered, unloading the current
        // scene.
        SceneManager.LoadScene("MainMenu");
    }
}
