/*
 * Level progress states. Closed is 0, so new status arrays start Closed.
 */
namespace calvolor.services {

	public enum LevelStatus {
		Closed,
		Complited,
		Opened
	}
}
