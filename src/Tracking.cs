using UnityEngine;

/// <summary>
/// Stands for the analytics service: each event sent is a line of the log.
/// </summary>
public class Tracking {
	public TrackingEvent ActionPhaseStarted = new TrackingEvent("ActionPhaseStarted");
	public TrackingEvent<int> Score = new TrackingEvent<int>("Score");
	public TrackingEvent<int> MaxScore = new TrackingEvent<int>("MaxScore");
	public TrackingEvent<AEnemy> BlobKiller = new TrackingEvent<AEnemy>("BlobKiller");
	public TrackingEvent<bool> HasMeomiWhenDead = new TrackingEvent<bool>("HasMeomiWhenDead");
	public TrackingEvent<int> WaveKiller = new TrackingEvent<int>("WaveKiller");
	public TrackingEvent<int> BlockKiller = new TrackingEvent<int>("BlockKiller");
}

public class TrackingEvent {
	private readonly string name;

	public TrackingEvent(string name) {
		this.name = name;
	}

	public void Send() {
		Debug.Log("Tracking " + name);
	}
}

public class TrackingEvent<T> {
	private readonly string name;

	public TrackingEvent(string name) {
		this.name = name;
	}

	public void Send(T value) {
		Debug.Log("Tracking " + name + ": " + value);
	}
}
