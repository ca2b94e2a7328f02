using UnityEngine;
using System.Collections;

/// <summary>
/// Achievement ids counted by ZombieScript; BatScript, UnicornScript and ZombieTriggerScript
/// count the same events by these names.
/// </summary>
public enum ObjectivesType
{
	ObjectType_DestroyPrisoners = 7,
	ObjectType_BlastZombies = 8,
	ObjectType_HitZombies = 11,
	ObjectType_RollingZombies = 12,
	ObjectType_BombZombies = 13,
}
