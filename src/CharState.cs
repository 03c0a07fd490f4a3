/*
 * Lists four states a character can be in: idle, run, jump, death.
 */
using UnityEngine;

public enum CharState {
    Idle,
    Run,
    Jump,
    Death
}
