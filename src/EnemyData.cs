/*
 * Holds one enemy type's stats as an asset that Enemy copies in Start. The setters clamp each
 * value to zero or more, and new assets start at 100 HP, 10 damage and speed 5.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "EnemyData", menuName = "ScriptableObject/Enemy", order = 1)]
public class EnemyData : ScriptableObject
{
    [SerializeField]
    private int hp;
    public int HP
    {
        get { return hp; }
        // For example, setting -20 stores 0; values edited in the Inspector skip this setter.
        set { hp = Mathf.Max(0, value); }
    }

    [SerializeField]
    private int damage;
    public int Damage
    {
        get { return damage; }
        set { damage = Mathf.Max(0, value); }
    }

    [SerializeField]
    private float speed;
    public float Speed
    {
        get { return speed; }
        set { speed = Mathf.Max(0, value); }
    }

    public EnemyData()
    {
        HP = 100;
        Damage = 10;
        Speed = 5.0f;
    }
}
