/*
 * Static level-end events; raising one with no subscribers does nothing, since Invoke is
 * null-conditional.
 */
using System;

public static class _EventManager
{
	public static event Action LevelPassed;
	public static event Action LevelFailed;

	public static void OnLevelPassed()
	{
		LevelPassed?.Invoke();
	}

	public static void OnLevelFailed()
	{
		LevelFailed?.Invoke();
	}
}
