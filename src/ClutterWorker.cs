using UnityEngine;

/// <summary>
/// Scatters clutter around the path, off the lanes: one chance every clutterInterval ±
/// clutterVariance units.
/// </summary>
public class ClutterWorker : GeneratorWorker {

	public ClutterWorker(GeneratorWorker follows) : base(follows) {
	}

	public override void Update(ObstacleGenerator generator) {
		GeneratorConfig conf = generator.getConfAt(distance);
		ObstacleSet set = conf.getObstacleSet();
		if(set.clutter.Length > 0 && Random.Range(0.0f, 1.0f) < set.cluttetChance) {
			generator.spawnClutter(conf, getWeighted(set.clutter), distance);
		}
		distance += Random.Range(set.clutterInterval - set.clutterVariance, set.clutterInterval + set.clutterVariance);
	}
}
