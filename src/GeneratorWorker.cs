using UnityEngine;

/// <summary>
/// One pass of the obstacle generator, walking the master path by distance. A worker built from
/// another trails it, so it only reads what the one ahead has already laid down.
/// </summary>
public abstract class GeneratorWorker {

	public float distance;
	private GeneratorWorker leader;

	public GeneratorWorker() {
	}

	public GeneratorWorker(GeneratorWorker follows) {
		leader = follows;
	}

	public virtual void Init(ObstacleGenerator generator) {
	}

	public abstract void Update(ObstacleGenerator generator);

	/// <summary>
	/// A worker runs while it is short of the path's end and of the worker it follows.
	/// </summary>
	public bool CanUpdate(float pathLength) {
		return distance < pathLength && (leader == null || distance < leader.distance);
	}

	/// <summary>
	/// Picks by spawnWeight: an entry of weight 2 comes up twice as often as one of weight 1.
	/// </summary>
	public static Obstacle getWeighted(Obstacle[] options) {
		float[] weights = new float[options.Length];
		for(int i = 0; i < options.Length; ++i) {
			weights[i] = options[i].spawnWeight;
		}
		return options[pick(weights)];
	}

	public static Clutter getWeighted(Clutter[] options) {
		float[] weights = new float[options.Length];
		for(int i = 0; i < options.Length; ++i) {
			weights[i] = options[i].spawnWeight;
		}
		return options[pick(weights)];
	}

	private static int pick(float[] weights) {
		float total = 0;
		foreach(float w in weights) {
			total += w;
		}
		float roll = Random.Range(0.0f, total);
		for(int i = 0; i < weights.Length; ++i) {
			roll -= weights[i];
			if(roll < 0) {
				return i;
			}
		}
		return weights.Length - 1;
	}
}
