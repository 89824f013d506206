/*
 * Base for animated plate objects. It holds style settings, the plate size, cycle and lookup
 * tables shared by every object, and a per-object cache of 8-bit frames. StaticSet replaces the
 * shared size and tables. It then raises a class event so subclasses rebuild templates, and an
 * instance event so each initialized object re-clamps and resets. GetFrame initializes lazily,
 * draws frames in order until the requested one is cached, and expands it to a colored 32-bit
 * buffer. Setters that change anything reset the frames and, after Init, clear the engine's render
 * cache.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections.Concurrent;
using Norvetix;
using Norvetix.Render;

namespace Norvetix.Models
{
	[Serializable]
	public class RenderObjectBase : IDisposable
	{
		#region Instance Variables
		
		/*********** Common Variables ******************/
		public ColorStyle Color;
		public CombineStyle Combine;
		public AnimationStyle Animation;
		public AnimationDirection Direction;
		public DecayPattern Decay;
		public float DecayAmount;
		public bool Enabled;
		public float Alpha;
		[NonSerialized]	protected int _currentFrameNum;
		[NonSerialized]	protected bool _initialized;
		[NonSerialized]	protected UnmanagedBuffer _decayMask;
		/// <summary>
		/// Frames keyed by number, created in Init with the cycle as its size and emptied on Reset.
		/// </summary>
		[NonSerialized]	private CacheManager<PixelBuffer> _frameCache;
		protected bool disposed;
		
		#endregion
		
		#region Class Variables
		
		protected static int __width;
		protected static int __height;
		protected static int __maxDistance;
		protected static int __cycle;
		/// <summary>
		/// Tables for the current size, rebuilt by StaticSet and read when subclasses fill
		/// templates.
		/// </summary>
		[NonSerialized]	protected static DistanceTable __distances = null;
		[NonSerialized] protected static AngleTable __angles = null;
		
		#endregion
		
		#region Class Properties

		protected int __width_Serialize
		{
			get { return __width; }
			set { __width = value; }
		}
		
		protected int __height_Serialize
		{
			get { return __height; }
			set { __height = value; }
		}
		
		protected int __maxDistance_Serialize
		{
			get { return __maxDistance; }
			set { __maxDistance = value; }
		}
		
		protected int __cycle_Serialize
		{
			get { return __cycle; }
			set { __cycle = value; }
		}
		
		public static int Width
		{
			get { return __width; }
			set { __width = value;	}
		}
		public static int Height
		{
			get { return __height; }
			set { __height = value;	}
		}
		public static int Cycle
		{
			get { return __cycle; }
			set { __cycle = value; }
		}
		
		#endregion

		#region Events
		
		protected delegate void BaseModifiedHandler(bool force);
		
		protected static event BaseModifiedHandler __eventBaseModified;
		protected static event BaseModifiedHandler __eventBaseModifiedClass;
		
		#endregion

		#region Static Methods
		
		/// <summary>
		/// The class event fires before the instance event, so templates are rebuilt before
		/// instances redraw from them. The cycle is clamped to 1..256 and must not exceed the
		/// hypotenuse of the size; when it does, the new size and tables are already in place but
		/// __cycle keeps its old value.
		/// </summary>
		public static void StaticSet(int width, int height, int cycle)
		{
			__width = width;
			__height = height;
			__maxDistance = Utils.Hypotenuse(__width, __height);
			cycle = Utils.Range(1, 256, cycle);
			
			if (__distances != null)
			{
				__distances.Dispose();
				__distances = null;
			}
			
			__distances = new DistanceTable(__width, __height);
			
			if (__angles != null)
			{
				__angles.Dispose();
				__angles = null;
			}
			
			__angles = new AngleTable(__width, __height);
			
			if (cycle > __maxDistance)
			{
				throw new Exception("Period exceeds maximum distance.");
			}
			
			__cycle = cycle;
			
			if (__eventBaseModifiedClass != null)
			{
				__eventBaseModifiedClass(true);
			}
			
			if (__eventBaseModified != null)
			{
				__eventBaseModified(false);
			}
			
		}
		
		protected virtual void StaticInitializeClass()
		{
		}
		
		/// <summary>
		/// Buffers always take the current shared size; templates ask for depth 2 or 4, frames for
		/// the default 1.
		/// </summary>
		protected static PixelBuffer GetNewBuffer(int depth = 1)
		{
			return new PixelBuffer(__width, __height, depth, false, 16);
		}
		
		#endregion Static Methods
		
		#region Constructors
		
		public RenderObjectBase()
		{
			Animation = AnimationStyle.PulseWave;
			Direction = AnimationDirection.Forward;
			Decay = DecayPattern.None;
			DecayAmount = 0.0f;
			Alpha = 1.0f;
		}
		
		/// <summary>
		/// Sets styles through the Modify methods, which trigger no reset or notification before
		/// Init.
		/// </summary>
		public RenderObjectBase(ColorStyle colorStyle = ColorStyle.Blue,
		                        CombineStyle combineStyle = CombineStyle.OR,
		                        AnimationStyle animationStyle = AnimationStyle.PulseWave,
		                        AnimationDirection animationDirection = AnimationDirection.Forward)
		 : this()
		{
			SetEnable(true);
			Modify(colorStyle);
			Modify(combineStyle);
			Modify(animationStyle, animationDirection);
		}
		
		#endregion Constructors
		
		#region Destructor

		/// <summary>
		/// Only the managed path unsubscribes from the static event and releases cached frames; a
		/// second call does nothing.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!disposed)
			{
				if (disposing)
				{
					__eventBaseModified -= new BaseModifiedHandler(InternalBaseModified);
					if (_frameCache != null)
					{
						_frameCache.Clear();
						_frameCache.Dispose();
					}
				}
				disposed = true;
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		
		#endregion Destructor

		#region Class Operations
		
		public virtual void Init()
		{
			if (!_initialized)
			{
				_frameCache = new CacheManager<PixelBuffer>(__cycle);
				// The instance subscribes to the static event until Dispose unsubscribes it.
				__eventBaseModified += new BaseModifiedHandler(InternalBaseModified);
				StaticInitializeClass();
				_initialized = true;
				Reset();
			}
		}
		
		///<Summary>Executed when the render base changes.</Summary>
		private void InternalBaseModified(bool force)
		{
			BaseModified();
			Reset();
		}

		///<Summary>Executed when the render base changes.</Summary>
		protected virtual void BaseModified()
		{
		}
		
		///<Summary>Generates the initial frame data.</Summary>
		protected virtual void DrawFirstFrame()
		{
		}
		
		/// <summary>
		/// -1 means nothing is drawn. PulsePoint's DrawFirstFrame caches frame 0 and sets it to 0;
		/// otherwise GetFrame draws frame 0 with DrawNextFrame. Does nothing before Init.
		/// </summary>
		public void Reset()
		{
			if (_initialized)
			{
				if (_frameCache != null) _frameCache.Reset(__cycle);
				_currentFrameNum = -1;
				DrawFirstFrame();
			}
		}
		
		public void Modify(ColorStyle colorStyle)
		{
			if (Color != colorStyle)
			{
				Color = colorStyle;
				NotifyEngineOfChange();
			}
			
		}
		
		public void Modify(CombineStyle combineStyle)
		{
			if (Combine != combineStyle)
			{
				Combine = combineStyle;
				NotifyEngineOfChange();
			}
		}
		
		public void Modify(AnimationStyle animationStyle, AnimationDirection animationDirection = AnimationDirection.Forward)
		{
			if (Animation != animationStyle || Direction != animationDirection)
			{
				Animation = animationStyle;
				Direction = animationDirection;
				Reset();
				NotifyEngineOfChange();
			}
		}
		
		public void SetEnable(bool enabled)
		{
			if (enabled != Enabled)
			{
				Enabled = enabled;
				NotifyEngineOfChange();
			}
		}
		
		public void Modify(DecayPattern decayPatternIn = DecayPattern.None, float decayAmountIn = 0.0f)
		{
			// Returns early when nothing changes, so repeated calls do not rebuild frames.
			if (decayPatternIn == Decay && decayAmountIn == DecayAmount) return;
			Decay = decayPatternIn;
			DecayAmount = decayAmountIn;
			Reset();
			NotifyEngineOfChange();
		}

		
		protected void NotifyEngineOfChange()
		{
			if (_initialized)
			{
				RenderEngine.engine.ResetRenderCache();
			}
		}
		

		protected virtual void DrawDecayMask()
		{
		}
		
		/// <summary>
		/// Builds a ramp indexed by distance from 0 to the maximum distance. Each entry adds amt /
		/// maxDistance, and once the running value reaches 1 the rest are 255. With max distance
		/// 100 and amt 2, entries reach 255 near index 50; with amt 0.5 they reach only about 127
		/// at the far end.
		/// </summary>
		protected static byte[] GetLinearDecay(float amt)
		{
			byte[] result = new byte[__maxDistance + 1];
			float num = amt/(result.Length-1);
			float d = 0.0f;
			for (int i = 0; i < result.Length; i++)
			{
				if (d >= 1)
				{
					result[i] = 255;
				}
				else
				{
					result[i] = (byte)(255 * d);
					d += num;
				}
			}
			return result;
		}
		
		protected virtual UnmanagedBuffer DrawLinearDecay_Template(float amt)
		{
			return null;
		}
		
		/// <summary>
		/// A request past the last drawn frame draws and caches every frame in between. The stored
		/// 8-bit frame is expanded with Color into a new 32-bit buffer carrying the combine style.
		/// </summary>
		public PixelBuffer GetFrame(int frameNum)
		{
			Init();
			PixelBuffer nextFrame = null;
			
			if (!_frameCache.ContainsKey(frameNum))
			{
				while (_currentFrameNum < frameNum)
				{
					nextFrame = RenderObjectBase.GetNewBuffer();
					DrawNextFrame(nextFrame);
					_currentFrameNum++;
					CacheFrame(_currentFrameNum, nextFrame);
				}
			}
			
			nextFrame = _frameCache[frameNum];
			PixelBuffer result = RenderObjectBase.GetNewBuffer(4);
			result.Expand8To32(nextFrame, Color);
			result.CombineStyle = Combine;
			
			return result;
		}
		
		protected void CacheFrame(int frameNum, PixelBuffer buffer)
		{
			// Applies the decay mask once as each frame is stored, never to the subclass's running
			// state.
			if (Decay != DecayPattern.None && DecayAmount != 0.0f)
			{
				SSELibrary.SafeNativeMethods.SSE_Subs_U8(buffer.ptr, _decayMask.ptr, buffer.ByteCount);
			}
			_frameCache[_currentFrameNum] = buffer;
		}
				
		protected virtual void DrawNextFrame(PixelBuffer buffer)
		{
			buffer.Zero(0);
		}
		
		#endregion Class Operations
		
		#region Common Methods
		
		///<Summary>Copies one value from a 256-element template to every output position that corresponds to that distance from center.</Summary>
		protected static unsafe void DrawByLookupTable16VS(UnmanagedBuffer destIn, LookupTable table, byte[] vals)
		{
			// Each row is 2*width bytes filled from both ends inward: k moves right from offset 1
			// while l moves left from the row end. Both take the value for column j-1, which
			// counts down from width-1 to 0. So column 0 lands mid-row and column width-1 at the
			// edges.
			int width = destIn.Width;
			int i, j, k, l;

			byte* dest = (byte*)destIn.ptr;

			for (i = 0; i < destIn.Height; i++)
			{
				k = i*(2*width)+1;
				l = k + 2*width - 2;

				for (j = width; j > 0; j--)
				{
					int m = table.Value(i, j-1);
					byte n = vals[m];

					dest[k] = n;
					dest[l] = n;

					k++;
					l--;
				}
			}
		}	
		
		///<Summary>Copies one value from a 256-element template to every output position that corresponds to that distance from center.</Summary>
		protected static unsafe void DrawByLookupTable8NS(UnmanagedBuffer destIn, LookupTable table, byte[] vals)
		{
			// Writes a 2*height by 2*width block row by row, with table coordinates from -height
			// to height-1 and -width to width-1, so the table's origin sits at the block's centre.
			int width = destIn.Width;
			int height = destIn.Height;
			int i, j;

			byte* dest = (byte*)destIn.ptr;

			for (i = -height; i < height; i++)
			{
				for (j = -width; j < width; j++)
				{
					int k = table.Value8(i, j);
					byte l = vals[k];

					*dest = l;
					dest++;
				}
			}
		}
		#endregion
		
	}
}
