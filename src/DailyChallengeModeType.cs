using UnityEngine;
using System.Collections;

/// <summary>
/// Daily-challenge goal ids counted by ZombieScript; BatScript, UnicornScript, AirBalloonScript and
/// ZombieTriggerScript count the same events by these names.
/// </summary>
public enum DailyChallengeModeType
{
	ChallengeType_Arrow_Detonator = 7,
	ChallengeType_ZombieBlast = 10,
	ChallengeType_Zombie_Died = 13,
	ChallengeType_Zombie_PoisonExplosive = 20,
	ChallengeType_TarzanZombieBlast = 25,
	ChallengeType_HomingMissile = 33,
	ChallengeType_Prisoner = 35,
	ChallengeType_Angel_Dynamite = 39,
}
