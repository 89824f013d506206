/*
 * Animated point source that draws a pulse wave or a rotating wave into a byte frame. Class-wide
 * templates are built lazily for each direction from the distance or angle lookup tables and are
 * shared by every instance. Each instance copies its template into its own frame using X1, Y1 as
 * the offset. Every later frame advances that frame in place by the shared step, and the binary
 * variants pass the result through MakeBinary or WavePropagationBinary_U8. StaticInitializeClass
 * resets the shared step and templates, and it also runs whenever the base class raises its
 * modified event.
 */
using System;
using ValsaTia.SSELibrary;

namespace Norvetix.Models
{
	public class PulsePoint2 : RenderPoint
	{
		private CombineBufferLogicalOperation _cbo;
		
		/// <summary>
		/// These instance accessors wrap static fields, so writing through any instance changes the
		/// value for every PulsePoint2.
		/// </summary>
		protected int __waveWidth_Serialize {
			get {
				return __waveWidth;
			}
			set {
				__waveWidth = value;
			}
		}
		
		protected int __step_Serialize {
			get {
				return __step;
			}
			set {
				__step = value;
			}
		}
		
		protected static bool __classInitialized;
		
		protected static UnmanagedBuffer __pulseTemplateForward;
		protected static UnmanagedBuffer __pulseTemplateBackward;
		protected static UnmanagedBuffer __rotateTemplateForward;
		protected static UnmanagedBuffer __rotateTemplateBackward;

		protected static int __waveWidth;
		protected static int __step;
		
		protected static void StaticInitializeClass(bool force = false) {
			RenderObjectBase.StaticInitializeClass(force);
			if (!__classInitialized || force) {
				__waveWidth = 1;
				// The shared per-frame step, computed by integer division. For example, a __cycle
				// of 64 gives 512/64/1 = 8.
				__step = 256 * 2 / (int)__cycle / __waveWidth;
		
				// The old templates are disposed and set to null, so GetPulseTemplate and
				// GetRotateTemplate rebuild them with the new step on next use.
				RenderObjectBase.DisposeObject(__pulseTemplateForward);
				RenderObjectBase.DisposeObject(__pulseTemplateBackward);
				RenderObjectBase.DisposeObject(__rotateTemplateForward);
				RenderObjectBase.DisposeObject(__rotateTemplateBackward);
				
				__pulseTemplateBackward = null;
				__pulseTemplateForward = null;
				__rotateTemplateBackward = null;
				__rotateTemplateForward = null;
				
				__classInitialized = true;
			}
		}
		
		static PulsePoint2 ()
		{
			// Reruns StaticInitializeClass each time the base class raises
			// __eventBaseModifiedClass.
			__eventBaseModifiedClass += new BaseModifiedHandler(StaticInitializeClass);
		}

		public PulsePoint2(int x, int y,
		                      ColorStyle color = ColorStyle.Blue,
		                      CombineStyle combine = CombineStyle.OR,
		                      AnimationStyle animation = AnimationStyle.PulseWave,
		                      AnimationDirection direction = AnimationDirection.Forward,
		                      DecayPattern pattern = DecayPattern.Linear,
		                      float decayAmount = 0,
		                      bool enabled = true) :
		base(x, y, 0, 0, color, combine, animation, direction,  pattern, decayAmount, 0, enabled)
		{
			_pendingSettings.ObjectType = _workingSettings.ObjectType = RenderObjectType.RenderPoint;
			
			// make combine AND for object and then override it in operation function
			_cbo = new CombineBufferLogicalOperation(CombineStyle.AND);
			
			Validator = new PulsePointValidator((int)__width, (int)__height);
		}
		
		/// <summary>
		/// One combiner is kept per instance, and its operation is refreshed from the working
		/// settings on each call, so a changed Combine setting applies without reallocation.
		/// </summary>
		protected override CombineBufferOperation GetOperation() {
			_cbo.Operation = _workingSettings.Combine;
			return _cbo;
		}
		
		protected override void Init() {
			// Makes sure the shared step and template state exist before the base initialisation
			// runs.
			StaticInitializeClass();
			base.Init();
		}
		
		protected static byte[] GetWaveDistanceValues(AnimationDirection direction = AnimationDirection.Forward) {
			// make distance template for all distances from origin up to max width
			byte [] temp = new byte[Math.Max(__maxDistance + __cycle, 256)];
			int i,s,sgn;
			const int top = 255; // maximum byte value
			int step = __step;
			#region Forward
			if (direction == AnimationDirection.Forward) {
				// wave goes from top down at the origin
				sgn = -step;
				// Forward starts at 256 - step and bounces between step-1 and 256-step. With step
				// 64 the values are 192, 128, 64, 0, then -64 wraps to 63 and the sign flips: 63,
				// 127, 191, 255. Then 319 wraps to 192, so the pattern repeats every 512/step = 8
				// entries.
				i = top + 1 - step;
				for (int dist = 0; dist < temp.Length; dist++) {
					temp[dist] = (byte)i;
					i += sgn; // incremental distance value
					if (i < 0) {
						i = step-1;
						sgn = -sgn;
					} else if (i > top) {
						i = top + 1 - step;
						sgn = -sgn;
					}
				}
			} 
			#endregion
			#region Backward
			else if (direction == AnimationDirection.Reverse) {
				// wave goes from 0 to top at the origin
				sgn = step;
				i = 0;
				for (int dist = 0; dist < temp.Length; dist++) {
					temp[dist] = (byte)i;
					// The sign flips whenever the value returned by Utils.Range is exactly 0 or
					// top.
					i = Utils.Range(0,top, i + sgn);
					if (i == 0 || i == top) {
						sgn = -sgn;
					}
				}
			} 
			#endregion
			// For any direction other than Forward or Reverse, the array is returned all zeros.
			return temp;
		}
		
		protected override void DrawFirstFrameTemplate() {
			int ox = _workingSettings.X1;
			int oy = _workingSettings.Y1;
			
			// The frame is allocated once per instance and overwritten on each later call.
			if (_frame == null) {
				// make the frame if it hasn't been already
				_frame = RenderObjectBase.GetNewBuffer(1);
			}
				
			AnimationStyle ani = _workingSettings.Animation;
			
			if (ani == AnimationStyle.PulseWave || ani == AnimationStyle.BinaryPulseWave) {
				// Pulse animations copy from the pulse template and rotate animations from the
				// rotate template, each with ox, oy as the offset. Any other animation leaves
				// _frame as it was.
				UnmanagedBuffer.CopyRectFromDualHR(GetPulseTemplate(_workingSettings.Direction), _frame, ox, oy);				
			} else if (ani == AnimationStyle.RotateWave || ani == AnimationStyle.BinaryRotateWave) {
				UnmanagedBuffer.CopyRectFromQuad(GetRotateTemplate(_workingSettings.Direction), _frame, ox, oy);
			}
		}
		
		protected override void RenderFirstFrameFromTemplate(UnmanagedBuffer pBuffer) {
			// pBuffer receives a copy, so _frame keeps the values from before MakeBinary.
			pBuffer.Copy(_frame);
			AnimationStyle ani = _workingSettings.Animation;
			if (ani == AnimationStyle.BinaryPulseWave || ani == AnimationStyle.BinaryRotateWave) {
				SafeNativeMethods.MakeBinary(pBuffer.ptr, pBuffer.ptr, pBuffer.ByteCount);
			}
		}
		
		protected override bool DrawFrame(int frameNum, UnmanagedBuffer outBuffer, bool newAlloc)
		{
			// Only DrawFirstFrameTemplate refills _frame. Each nonzero frame advances _frame by
			// one step in place, so the output depends on how many frames have been drawn since
			// then, not on frameNum itself.
			if (frameNum == 0) {
				RenderFirstFrameFromTemplate(outBuffer);
			} else {
				AnimationStyle ani = _workingSettings.Animation;
				if (ani == AnimationStyle.BinaryPulseWave || ani == AnimationStyle.BinaryRotateWave) {
					// in-place wave propagation, then copy binary corrected image to outBuffer
					SafeNativeMethods.WavePropagationBinary_U8(outBuffer.ptr,
					                                           _frame.ptr,
					                                           _frame.ptr,
					                                           _frame.ByteCount,
					                                           __step);
				} else if (ani == AnimationStyle.PulseWave || ani == AnimationStyle.RotateWave) {
					// in place wave propagation, then copy to output buffer to be safe for future operations
					SafeNativeMethods.WavePropagation_U8(_frame.ptr,
					                                     _frame.ptr,
					                                     _frame.ByteCount,
					                                     __step);
						Utils.CopyMemory(outBuffer.ptr, _frame.ptr, (uint)_frame.ByteCount);
				}
			}
			return true;
		}
		
		protected static UnmanagedBuffer GetPulseTemplate(AnimationDirection dir)
		{
			UnmanagedBuffer rv = null;
			if (dir == AnimationDirection.Forward) {
				// Built on the first request for this direction and shared by all instances until
				// StaticInitializeClass clears it.
				if (__pulseTemplateForward == null) {
					__pulseTemplateForward = RenderObjectBase.GetNewBuffer(2);
					byte[] dv = GetWaveDistanceValues(dir);
					RenderObjectBase.DrawByLookupTable16VS(__pulseTemplateForward,
					                                       __distances, dv);
				}
				rv = __pulseTemplateForward;
			} else if (dir == AnimationDirection.Reverse) 
			{
				if (__pulseTemplateBackward == null) {
					__pulseTemplateBackward = RenderObjectBase.GetNewBuffer(2);
					byte[] dv = GetWaveDistanceValues(dir);
					RenderObjectBase.DrawByLookupTable16VS(__pulseTemplateBackward,
					                                       __distances, dv);
				}
				rv = __pulseTemplateBackward;
			}
			// Null for any direction other than Forward or Reverse.
			return rv;
		}
		
		protected static UnmanagedBuffer GetRotateTemplate(AnimationDirection dir)
		{
			UnmanagedBuffer rv = null;
			if (dir == AnimationDirection.Forward) {
				if (__rotateTemplateForward == null) {
					// The rotate templates map the same wave values through __anglesScaled rather
					// than __distances, built and cached for each direction in the same way as the
					// pulse templates.
					__rotateTemplateForward = RenderObjectBase.GetNewBuffer(4);
					byte[] dv = GetWaveDistanceValues(dir);
					RenderObjectBase.DrawByLookupTable8NS(__rotateTemplateForward,
					                                      __anglesScaled, dv);
				}
				rv = __rotateTemplateForward;
			} else if (dir == AnimationDirection.Reverse) 
			{
				if (__rotateTemplateBackward == null) {
					__rotateTemplateBackward = RenderObjectBase.GetNewBuffer(4);
					byte[] dv = GetWaveDistanceValues(dir);
					RenderObjectBase.DrawByLookupTable8NS(__rotateTemplateBackward,
					                                      __anglesScaled, dv);
				}
				rv = __rotateTemplateBackward;
			}
			return rv;
		}
	}
}
