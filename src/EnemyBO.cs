/*
 * Plain data holder for an enemy kind with a position and a rotation. Both constructors start at
 * the origin with identity rotation. The parameterless one uses Enemies.Null as the kind.
 */
using UnityEngine;


public class EnemyBO {

    public enum Enemies
    {
        Null,
        Shark,
        KillerWhale,
        JellyFish
    }

    

    public Enemies enemyName;
    public Vector3 enemyPosition;
    public Quaternion enemyRotation;

    public EnemyBO()
    {
        enemyName = Enemies.Null;
        enemyPosition = Vector3.zero;
        enemyRotation = Quaternion.identity;
    }

    public EnemyBO(Enemies name)
    {
        enemyName = name;
        enemyPosition = Vector3.zero;
        enemyRotation = Quaternion.identity;
    }

}
