// Stand-in for the standard assets' CharacterMotor and MouseLook, outside scripts that the engine
// would compile beside the game's own. They keep the values that the game changes; moving the
// player and turning the view is the host's work here (the example's move and turn).
using UnityEngine;

public class CharacterMotor : MonoBehaviour {
	public class Movement {
		public float maxForwardSpeed = 6, maxSidewaysSpeed = 6, maxBackwardsSpeed = 6;
	}

	public class Jumping {
		public float baseHeight = 1, extraHeight = 4;
	}

	public Movement movement = new Movement();
	public Jumping jumping = new Jumping();
}

public class MouseLook : MonoBehaviour {
}
