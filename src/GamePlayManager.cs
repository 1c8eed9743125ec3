/*
 * Only a static win flag, read by the start and the tests.
 */
using UnityEngine;

public class GamePlayManager : MonoBehaviour {

    public static bool IsWin;
}
