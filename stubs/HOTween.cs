// Stand-in for HOTween (Holoville.HOTween): tweens of a target's fields and properties (float,
// Vector3, or a Quaternion given Euler angles) with eases, loops, OnComplete and Kill, moved with
// deltaTime every frame by the engine's loop, also after a scene load.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween {
	/// <summary>
	/// Only three of the library's many ease types exist here.
	/// </summary>
	public enum EaseType { Linear, EaseOutSine, EaseInOutSine }
	public enum LoopType { Restart, Yoyo }

	public class TweenParms {
		internal List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
		internal EaseType ease;
		internal int loops = 1;
		internal LoopType loopType;
		internal Action onComplete;

		public TweenParms Prop (string name, object endValue) { props.Add(new KeyValuePair<string, object>(name, endValue)); return this; }
		public TweenParms Ease (EaseType ease) { this.ease = ease; return this; }
		public TweenParms Loops (int loops, LoopType loopType) { this.loops = loops; this.loopType = loopType; return this; }
		public TweenParms OnComplete (Action callback) { onComplete = callback; return this; }
	}

	public class Tweener {
		readonly object target;
		readonly float duration;
		readonly TweenParms parms;
		readonly List<(MemberInfo member, Vector3 from, Vector3 to)> props = new List<(MemberInfo, Vector3, Vector3)>();
		float elapsed;
		bool killed;

		/// <summary>Each property runs from its value now to its end value.</summary>
		internal Tweener (object target, float duration, TweenParms parms) {
			this.target = target;
			this.duration = duration;
			this.parms = parms;
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			foreach (var p in parms.props) {
				var member = (MemberInfo)target.GetType().GetField(p.Key, flags) ?? target.GetType().GetProperty(p.Key, flags);
				object now = member is FieldInfo f ? f.GetValue(target) : ((PropertyInfo)member).GetValue(target);
				props.Add((member, ToVector(now), ToVector(p.Value)));
			}
		}

		static Vector3 ToVector (object value) {
			if (value is Quaternion q) {
				Vector3 e = q.eulerAngles;
				return new Vector3(Signed(e.x), Signed(e.y), Signed(e.z));
			}
			return value is Vector3 v ? v : new Vector3(Convert.ToSingle(value), 0, 0);
		}

		static float Signed (float degrees) { return degrees > 180 ? degrees - 360 : degrees; }

		public void Kill () { killed = true; }

		/// <summary>False once the tween is killed or done.</summary>
		internal bool Update (float dt) {
			if (killed)
				return false;
			float total = duration * parms.loops;
			elapsed = Math.Min(elapsed + dt, total);
			int loop = Math.Min((int)(elapsed / duration), parms.loops - 1);
			float k = (elapsed - loop * duration) / duration;
			if (parms.loopType == LoopType.Yoyo && loop % 2 == 1)
				k = 1 - k;
			k = parms.ease == EaseType.EaseOutSine ? MathF.Sin(k * MathF.PI / 2)
				: parms.ease == EaseType.EaseInOutSine ? (1 - MathF.Cos(k * MathF.PI)) / 2 : k;
			foreach (var (member, from, to) in props)
				Set(member, from + (to - from) * k);
			if (elapsed < total)
				return true;
			killed = true;
			parms.onComplete?.Invoke();
			return false;
		}

		void Set (MemberInfo member, Vector3 v) {
			Type type = member is FieldInfo f ? f.FieldType : ((PropertyInfo)member).PropertyType;
			object value = type == typeof(float) ? v.x : type == typeof(Quaternion) ? Quaternion.Euler(v) : (object)v;
			if (member is FieldInfo field)
				field.SetValue(target, value);
			else
				((PropertyInfo)member).SetValue(target, value);
		}
	}

	public static class HOTween {
		static List<Tweener> tweens = new List<Tweener>();

		public static Tweener To (object target, float duration, TweenParms parms) {
			var tween = new Tweener(target, duration, parms);
			tweens.Add(tween);
			return tween;
		}

		internal static void Update (float dt) {
			foreach (var tween in tweens.ToArray())
				if (!tween.Update(dt))
					tweens.Remove(tween);
		}
	}
}
