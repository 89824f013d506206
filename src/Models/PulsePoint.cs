/*
 * Animates a wave that spreads from one point on the plate. Templates shared by the class are
 * built once from the static cycle and lookup tables, and each holds wave values laid out by
 * distance or by angle. DrawFirstFrame copies the chosen template into _frame at the point's
 * coordinates. Each DrawNextFrame then advances _frame by __step, so frames must be drawn in
 * order. A linear decay mask, cached by amount, is subtracted from every cached frame. StaticSet
 * in the base reaches StaticInitializeClass through the class event, which drops the templates and
 * decay cache so they rebuild for the new size and cycle.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Collections.Concurrent;
using Norvetix;
using Norvetix.Render;

namespace Norvetix.Models
{
	[Serializable]
	public class PulsePoint : RenderObjectBase
	{
		#region Instance Variables
		/// <summary>
		/// Point position in pixels, kept within 0..width-1 and 0..height-1 by SetCoords, Init and
		/// BaseModified.
		/// </summary>
		protected int _x;
		protected int _y;
		/// <summary>
		/// Running wave state: set from a template in DrawFirstFrame and advanced in place by
		/// DrawNextFrame; not serialized, so Reset rebuilds it.
		/// </summary>
		[NonSerialized] protected UnmanagedBuffer _frame;
		#endregion Instance Variables
		
		#region Class Variables
		[NonSerialized] protected static bool __classInitialized;
		/// <summary>
		/// Templates are shared by every instance and built lazily on first use per direction; null
		/// means not built yet.
		/// </summary>
		[NonSerialized] protected static UnmanagedBuffer __pulseTemplateForward;
		[NonSerialized] protected static UnmanagedBuffer __pulseTemplateBackward;
		[NonSerialized] protected static UnmanagedBuffer __rotateTemplateForward;
		[NonSerialized] protected static UnmanagedBuffer __rotateTemplateBackward;
		/// <summary>
		/// Decay templates keyed by the decay amount times 100, shared by all instances.
		/// </summary>
		[NonSerialized] protected static CacheManager<UnmanagedBuffer> __decayCache;
		protected static int __waveWidth;
		/// <summary>
		/// Change applied to each wave value per frame, 512 / cycle / wave width, so one fall and
		/// rise across 0..255 takes one cycle.
		/// </summary>
		protected static int __step;
		#endregion
		
		#region Properties
		public int X { get { return _x; } }
		public int Y { get { return _y; } }
		protected int __waveWidth_Serialize
		{
			get { return __waveWidth; }
			set { __waveWidth = value; }
		}
		protected int __step_Serialize
		{
			get { return __step; }
			set { __step = value; }
		}
		#endregion
		
		#region Events
		/// <summary>
		/// Subscribes StaticInitializeClass to the base class event, so StaticSet forces templates
		/// and caches to rebuild after the size or cycle changes.
		/// </summary>
		static PulsePoint()
		{
			__classInitialized = false;
			__pulseTemplateForward = null;
			__pulseTemplateBackward = null;
			__rotateTemplateForward = null;
			__rotateTemplateBackward = null;
			__decayCache = null;
			__eventBaseModifiedClass += new BaseModifiedHandler(StaticInitializeClass);
		}
		#endregion
		
		#region Constructors
		
		public PulsePoint()
		{
			StaticInitializeClass();
		}
		
		public PulsePoint(int x, int y,
		                  ColorStyle color,
		                  CombineStyle combine = CombineStyle.OR,
		                  AnimationStyle animation = AnimationStyle.PulseWave,
		                  AnimationDirection direction = AnimationDirection.Forward,
		                  DecayPattern pattern = DecayPattern.None,
		                  float decayAmount = 0.0f
		                 ) : this(color, combine, animation, direction)
		{
			// -1 lies outside the clamped range, so SetCoords always sees a change and stores the
			// coordinates, even for (0,0).
			_x = _y = -1;
			Modify(pattern, decayAmount);
			SetCoords(x, y);
			
		}
		

		///<summary>Convenience constructor helper.</summary>
		public PulsePoint(
		 ColorStyle color,
		 CombineStyle combine = CombineStyle.OR,
		 AnimationStyle animation = AnimationStyle.PulseWave,
		 AnimationDirection direction = AnimationDirection.Forward,
		 DecayPattern pattern = DecayPattern.None,
		 float decayAmount = 0.0f
		) : base(color, combine, animation, direction)
		{
			StaticInitializeClass();
			Modify(pattern, decayAmount);
		}
		
		
		///<summary>Convenience constructor helper.</summary>
		public PulsePoint(
		 ColorStyle color,
		 CombineStyle combine = CombineStyle.OR,
		 AnimationStyle animation = AnimationStyle.PulseWave
		) : base(color, combine, animation, AnimationDirection.Forward)
		{
			StaticInitializeClass();
		}

		#endregion
		
		#region Operations

		/// <summary>
		/// Clamps to the plate; only an actual change resets the frames and notifies the engine,
		/// and both of those do nothing before Init.
		/// </summary>
		public void SetCoords(int x, int y)
		{
			int newX = Utils.Range(0, __width-1, x);
			int newY = Utils.Range(0, __height-1, y);
			if (newX != _x || newY != _y)
			{
				_x = newX;
				_y = newY;
				Reset();
				NotifyEngineOfChange();
			}
			
		}
		
		public override void Init()
		{
			if (!_initialized)
			{
				// Coordinates may predate the last size change or come from deserialization, so
				// they are clamped before base.Init draws the first frame.
				StaticInitializeClass(false);
				_x = Utils.Range(0, __width-1, _x);
				_y = Utils.Range(0, __height-1, _y);
				base.Init();
			}
		}
		
		/// <summary>
		/// Precondition: StaticSet must already have set a nonzero cycle, or computing __step
		/// divides by zero. Without force it runs once; a forced run drops the templates and decay
		/// cache so the next lookups rebuild them from the new tables.
		/// </summary>
		protected static void StaticInitializeClass(bool force = false)
		{
			if (!__classInitialized || force)
			{
				__waveWidth = 1;
				// With cycle 16 and wave width 1, step is 32.
				__step = 512 / __cycle / __waveWidth;
				
				if (__pulseTemplateForward != null)
				{
					__pulseTemplateForward.Dispose();
					__pulseTemplateForward = null;
				}
				
				if (__pulseTemplateBackward != null)
				{
					__pulseTemplateBackward.Dispose();
					__pulseTemplateBackward = null;
				}
				
				if (__rotateTemplateForward != null)
				{
					__rotateTemplateForward.Dispose();
						__rotateTemplateForward = null;
				}
				
				if (__rotateTemplateBackward != null)
				{
					__rotateTemplateBackward.Dispose();
						__rotateTemplateBackward = null;
				}
				
				if (__decayCache != null)
				{
					__decayCache.Reset(0);
					__decayCache = null;
				}
				
				__decayCache = new CacheManager<UnmanagedBuffer>(0);
					
				__classInitialized = true;
			}
		}
		
		protected override void BaseModified()
		{
			int newX = Utils.Range(0, __width-1, _x);
			int newY = Utils.Range(0, __height-1, _y);
			
			if (newX != _x || newY != _y)
			{
				_x = newX;
				_y = newY;
			}
		}
		
		/// <summary>
		/// Each call advances _frame by one step; the binary styles pass outBuffer straight to the
		/// native call, the others copy the advanced _frame into it. Other animation styles leave
		/// outBuffer untouched.
		/// </summary>
		protected override void DrawNextFrame(PixelBuffer outBuffer)
		{
			if (Animation == AnimationStyle.BinaryPulseWave ||
			    Animation == AnimationStyle.BinaryRotateWave ||
			    Animation == AnimationStyle.BinaryPinwheelWave)
			{
				SSELibrary.SafeNativeMethods.WavePropagationBinary_U8(outBuffer.ptr, _frame.ptr, _frame.ptr, _frame.ByteCount, __step);
			}
			else if (Animation == AnimationStyle.PulseWave ||
			         Animation == AnimationStyle.RotateWave ||
			         Animation == AnimationStyle.PinwheelWave)
			{
				SSELibrary.SafeNativeMethods.WavePropagation_U8(_frame.ptr, _frame.ptr, _frame.ByteCount, __step);
				Utils.CopyMemory(outBuffer.ptr, _frame.ptr, (uint)_frame.ByteCount);
			}
		}
		
		/// <summary>
		/// Builds a triangle wave of bytes indexed by distance or angle, at least 256 entries long.
		/// Forward with step 32: 224, 192, ..., 0, then 31, 63, ..., 255, then 224 again, a period
		/// of 16, the cycle. Reverse with step 32: 0, 32, ..., 224, 255, 223, ..., 31, 0, also
		/// period 16. None returns all zeros.
		/// </summary>
		protected static byte[] GetWaveDistanceValues(AnimationDirection direction = AnimationDirection.Forward)
		{
			int resultLength = Math.Max(__maxDistance + __cycle, 256);
			byte[] result = new byte[resultLength];
			
			int startVal;
			int calcVal;
			
			int maxVal = 255;

			
			if (direction == AnimationDirection.None)
			{
				return result;
			}
			else if (direction == AnimationDirection.Forward)
			{
				calcVal = -__step;
				startVal = maxVal + 1 - __step;
				for (int i = 0; i < result.Length; i++)
				{
					result[i] = (byte)startVal;
					startVal += calcVal;
					if (startVal < 0)
					{
						// Reflects off 0 and 255 without clamping, so the trough and the peak are
						// each written once per period.
						startVal = __step - 1;
						calcVal = -calcVal;
					}
					else if (startVal > maxVal)
					{
						startVal = maxVal + 1 - __step;
						calcVal = -calcVal;
					}
				}
			}
			else if (direction == AnimationDirection.Reverse)
			{
				calcVal = __step;
				startVal = 0;
				for (int i = 0; i < result.Length; i++)
				{
					result[i] = (byte)startVal;
					// Clamping makes the ends land exactly on 0 and 255 before the direction
					// flips.
					startVal = Utils.Range(0, maxVal, startVal + calcVal);
					if (startVal == 0 || startVal == maxVal)
					{
						calcVal = -calcVal;
					}
				}
			}
			
			return result;
			
		}
		
		
		///<Summary>Generates a polar-coordinate decay mask.</Summary>
		protected override UnmanagedBuffer DrawLinearDecay_Template(float amt)
		{
			// Amounts that agree to two decimals share one cache entry: 0.501 and 0.509 both map
			// to 50.
			int hash = (int)(amt * 100.0f);
			if (__decayCache.ContainsKey(hash))
			{
				return __decayCache[hash];
			}
			
			UnmanagedBuffer result = RenderObjectBase.GetNewBuffer(2);

			byte[] vals = RenderObjectBase.GetLinearDecay(amt);
			
			RenderObjectBase.DrawByLookupTable16VS(result, RenderObjectBase.__distances, vals);

			__decayCache.CacheObject(hash, result);
			
			return result;
		}
		
		///<Summary>Initializes the first frame. All subsequent frames are copies of the first with some additions.</Summary>
		protected override void DrawFirstFrame()
		{
			UnmanagedBuffer resultTemplate = null;
			_currentFrameNum = 0;
			// Reset can run many times, so the previous state buffer is released first.
			if (_frame != null)
			{
				_frame.Dispose();
			}
			_frame = RenderObjectBase.GetNewBuffer();
			
			if (Animation == AnimationStyle.PulseWave ||
			    Animation == AnimationStyle.BinaryPulseWave)
			{
				resultTemplate = GetPulseTemplate(Direction);
				UnmanagedBuffer.CopyRectHR(resultTemplate, _frame, _x, _y);
			}
			else if (Animation == AnimationStyle.RotateWave ||
			         Animation == AnimationStyle.BinaryRotateWave)
			{
				resultTemplate = GetRotateTemplate(Direction);
				UnmanagedBuffer.CopyRect(resultTemplate, _frame, _x, _y);
			}
			else if (Animation == AnimationStyle.PinwheelWave ||
			         Animation == AnimationStyle.BinaryPinwheelWave)
			{
				resultTemplate = GetRotateTemplate(Direction);
				UnmanagedBuffer.CopyRect(resultTemplate, _frame, _x, _y);
			}
			
			// Frame 0 is cached as a copy, so the binary conversion and the decay subtraction in
			// CacheFrame leave _frame at full values for propagation.
			PixelBuffer nextFrame = RenderObjectBase.GetNewBuffer();
			nextFrame.Copy(_frame);
			
			
			if (Animation == AnimationStyle.BinaryPulseWave ||
			    Animation == AnimationStyle.BinaryRotateWave ||
			    Animation == AnimationStyle.BinaryPinwheelWave)
			{
				
				SSELibrary.SafeNativeMethods.MakeBinary(nextFrame.ptr, nextFrame.ptr, nextFrame.ByteCount);
			}
			
			// Must run before CacheFrame, which subtracts _decayMask from the frame.
			DrawDecayMask();
			CacheFrame(0, nextFrame);
		
		}
		
		///<Summary>Gets a pulse wave template, creating it if its the first call.</Summary>
		protected static UnmanagedBuffer GetPulseTemplate(AnimationDirection dir)
		{
			// Returns null for directions other than Forward and Reverse.
			UnmanagedBuffer resultTemplate = null;
			if (dir == AnimationDirection.Forward)
			{
				if (__pulseTemplateForward == null)
				{
					// Pulse templates take values by distance, mirrored across each row by
					// DrawByLookupTable16VS.
					__pulseTemplateForward = RenderObjectBase.GetNewBuffer(2);
					byte[] vals = GetWaveDistanceValues(dir);
					RenderObjectBase.DrawByLookupTable16VS(__pulseTemplateForward, RenderObjectBase.__distances, vals);
				}
				resultTemplate = __pulseTemplateForward;
			}
			else if (dir == AnimationDirection.Reverse)
			{
				if (__pulseTemplateBackward == null)
				{
					__pulseTemplateBackward = RenderObjectBase.GetNewBuffer(2);
					byte[] vals = GetWaveDistanceValues(dir);
					RenderObjectBase.DrawByLookupTable16VS(__pulseTemplateBackward, RenderObjectBase.__distances, vals);
				}
				resultTemplate = __pulseTemplateBackward;
			}
			
			return resultTemplate;
		}

		///<Summary>Gets a rotation wave template, creating it if its the first call.</Summary>
		protected static UnmanagedBuffer GetRotateTemplate(AnimationDirection dir)
		{
			UnmanagedBuffer resultTemplate = null;
			if (dir == AnimationDirection.Forward)
			{
				if (__rotateTemplateForward == null)
				{
					// Rotate templates are filled by angle over a block twice the frame's width
					// and height, covering every offset from the centre.
					__rotateTemplateForward = RenderObjectBase.GetNewBuffer(4);
					byte[] vals = GetWaveDistanceValues(dir);
					RenderObjectBase.DrawByLookupTable8NS(__rotateTemplateForward, RenderObjectBase.__angles, vals);
				}
				resultTemplate = __rotateTemplateForward;
			}
			else if (dir == AnimationDirection.Reverse)
			{
				if (__rotateTemplateBackward == null)
				{
					__rotateTemplateBackward = RenderObjectBase.GetNewBuffer(4);
					byte[] vals = GetWaveDistanceValues(dir);
					RenderObjectBase.DrawByLookupTable8NS(__rotateTemplateBackward, RenderObjectBase.__angles, vals);
				}
				resultTemplate = __rotateTemplateBackward;
			}
			
			return resultTemplate;
		}
		
		protected override void DrawDecayMask()
		{
			// Only linear decay with a nonzero amount gets a mask, and only after Init; each
			// instance keeps its own frame-sized copy of the shared template, placed at its point.
			if (_initialized && Decay == DecayPattern.Linear && DecayAmount != 0.0f)
			{
				UnmanagedBuffer template = DrawLinearDecay_Template(DecayAmount);
				if (_decayMask != null)
				{
					_decayMask.Dispose();
				}
				_decayMask = RenderObjectBase.GetNewBuffer();
				UnmanagedBuffer.CopyRectHR(template, _decayMask, _x, _y);
			}

		}
		
		#endregion 
		
	}
}
