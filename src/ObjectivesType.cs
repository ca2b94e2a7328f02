using UnityEngine;
using System.Collections;

/// <summary>
/// Achievement ids counted by ZombieScript; the values are the literal ids BatScript and
/// ZombieTriggerScript count for the same events.
/// </summary>
public enum ObjectivesType
{
	ObjectType_DestroyPrisoners = 7,
	ObjectType_BlastZombies = 8,
	ObjectType_HitZombies = 11,
	ObjectType_RollingZombies = 12,
	ObjectType_BombZombies = 13,
}
