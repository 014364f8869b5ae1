using Game;
using UnityEngine;

/// <summary>
/// Flips every entity between Order and Chaos each stateDuration seconds.
/// </summary>
public class StateManager : MonoBehaviour
{
    public static StateManager inst;

    public GameEntity.State state = GameEntity.State.Order;
    public float stateDuration = 10f;
    private float _timer;

    private void Awake()
    {
        if (inst == null)
        {
            inst = this;
        }
        else if (inst != this)
        {
            Destroy(gameObject);
        }
    }

    private void Update()
    {
        _timer += Time.deltaTime;
        if (_timer >= stateDuration)
        {
            _timer -= stateDuration;
            SetState(state == GameEntity.State.Order ? GameEntity.State.Chaos : GameEntity.State.Order);
        }
    }

    /// <summary>
    /// Sets the state on all entities at once and restarts the count.
    /// </summary>
    public void Reset(GameEntity.State newState)
    {
        _timer = 0f;
        SetState(newState);
    }

    private void SetState(GameEntity.State newState)
    {
        state = newState;
        foreach (var entity in FindObjectsOfType<GameEntity>())
        {
            entity.state = newState;
        }
    }
}
