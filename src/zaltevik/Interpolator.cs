using UnityEngine;

namespace zaltevik
{
	/// <summary>
	/// Moves a value from start to end over a duration. The time is real time, so a paused game
	/// (time scale 0) does not hold the GUI animations. Subclasses give the curve.
	/// </summary>
	public abstract class Interpolator
	{
		public delegate void OnFinished();
		
		private float duration;
		private float startTime;
		private Vector2 start;
		private Vector2 end;
		private OnFinished cbOnFinished;
		// set once a value at the end of the duration has been handed out
		private bool endReached;
		
		protected Interpolator(float _duration, Vector2 _start, Vector2 _end, OnFinished _cbOnFinished)
		{
			duration = _duration;
			start = _start;
			end = _end;
			cbOnFinished = _cbOnFinished;
			startTime = Time.realtimeSinceStartup;
		}
		
		// Progress along the curve (0 at the start, 1 at the end) for a step between 0 and 1
		protected abstract float getProgress(float _step);
		
		public float getStep()
		{
			if(duration <= 0)
				return 1;
			return System.Math.Min(1f, (Time.realtimeSinceStartup - startTime) / duration);
		}
		
		/// <summary>
		/// True once the duration has passed and the end value has been read, so that a loop
		/// reading a value each frame until this is true ends on the end value. The callback runs
		/// the first time this is seen.
		/// </summary>
		public bool isFinished()
		{
			if(!endReached)
				return false;
			if(cbOnFinished != null) {
				OnFinished cb = cbOnFinished;
				cbOnFinished = null;
				cb();
			}
			return true;
		}
		
		public float getValueAsFloat()
		{
			return getValueAsVector2().x;
		}
		
		public Vector2 getValueAsVector2()
		{
			float step = getStep();
			endReached = endReached || step >= 1;
			float progress = getProgress(step);
			return new Vector2(start.x + (end.x - start.x) * progress, start.y + (end.y - start.y) * progress);
		}
	}
}
