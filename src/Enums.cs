/// <summary>
/// Declares the serializable enumerations used across the game: touch-control states, score
/// categories, tutorial kinds, per-boss and burrow behaviour states, power slots with their powers,
/// spawn kinds and an axis choice. Unity stores inspector-set enum fields by their numeric value,
/// so renumbering members changes which member existing scenes and prefabs select.
/// </summary>
[System.Serializable]
public enum ConstraintAxis
{
	X = 0,
	Y = 1,
	Z = 2
}

[System.Serializable]
public enum ControlState
{
	WaitingForFirstTouch = 0,
	WaitingForSecondTouch = 1,
	MovingCharacter = 2,
	WaitingForMovement = 3,
	ZoomingCamera = 4,
	RotatingCamera = 5,
	WaitingForNoFingers = 6
}

[System.Serializable]
public enum ScoreType
{
	grunt = 1,
	elite = 2,
	spawner = 3,
	/// <summary>
	/// TurretController.Detonate reports this category to ScoreManager.AddScore.
	/// </summary>
	turret = 4,
	spiderTank = 5,
	laserTurret = 6,
	mine = 7,
	tube = 8,
	gatlingTurret = 9,
	boss = 10,
	missileLauncher = 11
}

[System.Serializable]
public enum TutorialType
{
	/// <summary>
	/// TutorialTrigger switches on these values, and Powers has no case there, so a trigger set to
	/// Powers only destroys itself.
	/// </summary>
	Shoot = 1,
	Move = 2,
	Pulse = 3,
	Fly = 4,
	Powers = 5,
	Spawn = 6
}

[System.Serializable]
public enum boss2State
{
	waypointMode = 0,
	superAttack = 1
}

[System.Serializable]
public enum bossState
{
	runAtPlayer = 0,
	charge = 1,
	reset = 2
}

[System.Serializable]
public enum burrowState
{
	goingDown = 0,
	underground = 1,
	comingUp = 2
}

[System.Serializable]
public enum defensivePowers
{
	pulse = 1,
	tornado = 2,
	wave = 3,
	vortex = 4
}

[System.Serializable]
public enum earthBossState
{
	Attack = 0,
	Run = 1
}

[System.Serializable]
public enum generalPowerType
{
	Primary = 1,
	Defensive = 2,
	Special = 3
}

[System.Serializable]
public enum laserBossState
{
	Attack = 0,
	Run = 1
}

[System.Serializable]
public enum lavaBossState
{
	Attack = 0,
	Run = 1
}

[System.Serializable]
public enum powerOrbType
{
	primary = 1,
	defensive = 2,
	special = 3
}

[System.Serializable]
public enum primaryPowers
{
	electric = 1,
	laser = 2,
	fire = 3,
	freeze = 4,
	earth = 5,
	sword = 6,
	claw = 7,
	explode = 8,
	telekinesis = 9,
	stretch = 10
}

[System.Serializable]
public enum spawnType
{
	grunt = 1,
	elite = 2,
	spawner = 3,
	turret = 4,
	cityGrunt = 5,
	cityElite = 6,
	cityTurret = 7,
	labGrunt = 8,
	labElite = 9
}

[System.Serializable]
public enum specialPowers
{
	fly = 1,
	barrier = 2,
	speed = 3,
	lightning = 4,
	stop = 5,
	invisibility = 6,
	BFR = 7,
	SteelRain = 8
}

[System.Serializable]
public enum stretchBossState
{
	Attack = 0,
	Run = 1
}

[System.Serializable]
public enum waveBossState
{
	Attack = 0,
	Run = 1
}
