/*
 * Empty serializable EnemyType subclasses that add no members; only the concrete type differs from
 * the BasicClone-derived base.
 */
using System;
using UnityEngine;

[Serializable]
public class DiscEnemyType : EnemyType
{
	
}

[Serializable]
public class EnemyType : BasicClone
{
	
}

[Serializable]
public class EnvEnemyType : EnemyType
{
	
}

[Serializable]
public class HydroEnemyType : EnemyType
{

}

[Serializable]
public class KodenEnemyType : EnemyType
{
	
}

[Serializable]
public class NitEnemyType : EnemyType
{
}

[Serializable]
public class WormEnemyType : EnemyType
{
}
