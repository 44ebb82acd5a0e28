using UnityEngine;

// As the Gameplay scene can't be preloaded
// we instead preload this Scene, which
// has no GUI and then advance to the Gameplay scene
public class Loading : MonoBehaviour
{
	void Start() {
        // Runs as soon as this scene starts, with nothing drawn first.
        SceneController.LoadGameplay();
    }
}
