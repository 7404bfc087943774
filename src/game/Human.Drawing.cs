/*
 * Draws a Human in its action poses, steps it toward a target point, and edits its fixed-capacity
 * queue of four-int script rows. Most Draw methods pick a body animation index from a
 * per-direction table in data.Character, or use a fixed index. They derive a frame from either the
 * frame argument or the frame_ field and pass both to apdat_.DrawSeb or DrawSebHuman. Move
 * advances x_/y_ by one speed-scaled step per call, sets direction_ from the step angle and reads
 * depth from form.GameForm.depthMap_. The script methods use int.MaxValue as the empty-slot marker
 * and scriptLength_ as the count of filled rows.
 */
using System;
using bririlin.unity.m3d4.util3d;
using bririlin.unity.ui;
using bririlin.unity.io;
using bririlin.unity.util;
using data;
using main;
namespace game
{
	public partial class Human
	{
		/// <summary>
		/// Draws the idle pose as two layers, body then head. The head comes from resHead_ indexed
		/// by dirChangeKind_ rather than by direction, so the head can point elsewhere than the
		/// body.
		/// </summary>
		public void DrawWait(bririlin.unity.ui.Graphics g, int x, int y, int img_body, int 
			img_head, int seb_hand, int direction, int type, int frame, int timing)
		{
			int seb_body = data.Character.SEB_BODY_WAIT[direction];
			int seb_head = data.Character.SEB_HEAD_WAIT[direction];
			int rand0 = 0;
			int rand1 = 0;
			// Alternates 0 and 1 every timing frames. With timing 8, frames 0–7 give 0 and frames
			// 8–15 give 1. timing must be nonzero.
			int offsetY = frame / timing % 2;
			// A new head choice is made only when the countdown dirChangeRest_ has reached zero or
			// below and kyorokyoro_ is set. This method does not decrement dirChangeRest_.
			if (dirChangeRest_ <= 0 && kyorokyoro_)
			{
				// For each facing the head toggles between direction_ and one alternative index.
				// Facing 1, for example: a head index of 0 goes back to direction_, and any other
				// value becomes 0.
				switch (direction)
				{
					case 1:
					{
						rand0 = 0;
						rand1 = 0;
						if (dirChangeKind_ == rand0 || dirChangeKind_ == rand1)
						{
							dirChangeKind_ = direction_;
						}
						else if (main.AppData.Random(2) == 1)
						{
							dirChangeKind_ = rand0;
						}
						else
						{
							dirChangeKind_ = rand1;
						}
						break;
					}

					case 2:
					{
						rand0 = 3;
						rand1 = 3;
						if (dirChangeKind_ == rand0 || dirChangeKind_ == rand1)
						{
							dirChangeKind_ = direction_;
						}
						else if (main.AppData.Random(2) == 1)
						{
							dirChangeKind_ = rand0;
						}
						else
						{
							dirChangeKind_ = rand1;
						}
						break;
					}

					case 3:
					{
						rand0 = 2;
						rand1 = 2;
						if (dirChangeKind_ == rand0 || dirChangeKind_ == rand1)
						{
							dirChangeKind_ = direction_;
						}
						else if (main.AppData.Random(2) == 1)
						{
							dirChangeKind_ = rand0;
						}
						else
						{
							dirChangeKind_ = rand1;
						}
						break;
					}

					case 0:
					{
						rand0 = 1;
						rand1 = 1;
						if (dirChangeKind_ == rand0 || dirChangeKind_ == rand1)
						{
							dirChangeKind_ = direction_;
						}
						else if (main.AppData.Random(2) == 1)
						{
							dirChangeKind_ = rand0;
						}
						else
						{
							dirChangeKind_ = rand1;
						}
						break;
					}
				}
				// Re-arms the countdown at EFFECT_SATISFACTION_FRAME plus the random amount from
				// AppData.Random(40).
				dirChangeRest_ = EFFECT_SATISFACTION_FRAME + main.AppData.Random(40);
			}
			// The body is drawn first so the head drawn afterwards overlays it.
			apdat_.DrawSeb(g, x, y, apdat_.resBody_.seb[seb_body], apdat_.resBody_.img[img_body
				], offsetY);
			int offsetX = 0;
			// The head sits 9 pixels above the body origin. physique_ 1 lowers it by one pixel.
			// physique_ 2 shifts it one pixel sideways depending on the direction_ field (not the
			// direction argument), and also down one pixel for facings 2 and 3.
			int offsetY2 = -9;
			int offsetX2 = 0;
			if (physique_ == 1)
			{
				offsetY2++;
			}
			if (physique_ == 2)
			{
				if (direction_ == 2)
				{
					offsetX2++;
					offsetY2++;
				}
				else if (direction_ == 3)
				{
					offsetX2--;
					offsetY2++;
				}
				else if (direction_ == 0)
				{
					offsetX2--;
				}
				else if (direction_ == 1)
				{
					offsetX2++;
				}
			}
			// The head gets the same 0/1 bob as the body and always frame 0 of its animation.
			// offsetX is 0 here.
			apdat_.DrawSeb(g, x + offsetX2, y + offsetY2 + offsetX + offsetY, apdat_.resHead_.
				seb[dirChangeKind_], apdat_.resHead_.img[img_head], 0);
		}

		public void DrawKick(bririlin.unity.ui.Graphics g, int x, int y, int img_body, int
			 img_head, int seb_hand, int direction, int type, int frame, int timing)
		{
			int seb_body = data.Character.SEB_BODY_KICK[direction];
			int seb_head = data.Character.SEB_HEAD_MOVE[direction];
			// frame2 = ((frame_ + 57) / 4) mod the animation's frame count. With frame_ 3 and 8
			// frames: 60/4 = 15, and 15 % 8 = 7.
			int frame2 = (frame_ + 57) / 4 % apdat_.resBody_.seb[seb_body].GetMaxFrame();
			// When nowEventAttendId_ is 1, the cycle shifts by half its length. Frame 7 of 8
			// becomes (7 + 4) % 8 = 3, so two Humans with different ids kick out of phase.
			if (nowEventAttendId_ == 1)
			{
				frame2 += apdat_.resBody_.seb[seb_body].GetMaxFrame() / 2;
				frame2 %= apdat_.resBody_.seb[seb_body].GetMaxFrame();
			}
			apdat_.DrawSebHuman(g, x, y, apdat_.resBody_.seb[seb_body], apdat_.resBody_.img[img_body
				], frame2, apdat_.resBody_, img_head, physique_);
		}

		public void DrawHanabi(bririlin.unity.ui.Graphics g, int x, int y, int img_body, 
			int img_head, int seb_hand, int direction, int type, int frame, int timing)
		{
			int seb_body = data.Character.SEB_BODY_HANABI[direction];
			// Uses the frame_ field, not the frame argument. It advances every five ticks and
			// wraps at STATE_TAIKYOKU.
			int frame2 = frame_ / 5 % STATE_TAIKYOKU;
			apdat_.DrawSebHuman(g, x, y, apdat_.resBody_.seb[seb_body], apdat_.resBody_.img[img_body
				], frame2, apdat_.resBody_, img_head, physique_);
		}

		public void DrawTaikyokuken(bririlin.unity.ui.Graphics g, int x, int y, int img_body
			, int img_head, int seb_hand, int direction, int type, int frame, int timing)
		{
			int seb_body = data.Character.SEB_BODY_TAIKYOKU[direction];
			// One step per eight frame_ ticks over a 20-step cycle.
			int frame2 = frame_ / 8 % 20;
			apdat_.DrawSebHuman(g, x, y, apdat_.resBody_.seb[seb_body], apdat_.resBody_.img[img_body
				], frame2, apdat_.resBody_, img_head, physique_);
		}

		public void DrawSleep(bririlin.unity.ui.Graphics g, int x, int y, int img_body
			, int img_head, int seb_hand, int direction, int type, int frame, int timing)
		{
			int seb_body = data.Character.SEB_BODY_HANABI[direction];
			int frame2 = frame_ / 10 % 4;
			// Draws only from resGame_ animation 94, with a 4-step cycle that advances every 10
			// ticks, instead of the body and head sheets.
			apdat_.resGame_.DrawSeb(g, x, y, 94, frame2);
		}

		public void DrawWaterFeed(bririlin.unity.ui.Graphics g, int x, int y, int img_body
			, int img_head, int seb_hand, int direction, int type, int frame, int timing)
		{
			// Fixed animation 82 for every direction. It uses the same +57 offset and divide-by-4
			// rate as DrawKick.
			int seb_body = 82;
			int seb_head = 82;
			int frame2 = (frame_ + 57) / 4 % apdat_.resBody_.seb[seb_body].GetMaxFrame();
			apdat_.DrawSebHuman(g, x, y, apdat_.resBody_.seb[seb_body], apdat_.resBody_.img[img_body
				], frame2, apdat_.resBody_, img_head, physique_);
		}

		public void DrawJump(bririlin.unity.ui.Graphics g, int x, int y, int img_body, 
			int img_head, int seb_hand, int direction, int type, int frame, int timing)
		{
			int seb_body = 83;
			int seb_head = 83;
			// Fixed animation 83, advancing every four frame_ ticks and wrapping at its frame
			// count. DrawJumpMiss does the same with animation 84.
			int frame2 = frame_ / 4 % apdat_.resBody_.seb[seb_body].GetMaxFrame();
			apdat_.DrawSebHuman(g, x, y, apdat_.resBody_.seb[seb_body], apdat_.resBody_.img[img_body
				], frame2, apdat_.resBody_, img_head, physique_);
		}

		public void DrawJumpMiss(bririlin.unity.ui.Graphics g, int x, int y, int img_body
			, int img_head, int seb_hand, int direction, int type, int frame, int timing)
		{
			int seb_body = 84;
			int seb_head = 84;
			int frame2 = frame_ / 4 % apdat_.resBody_.seb[seb_body].GetMaxFrame();
			apdat_.DrawSebHuman(g, x, y, apdat_.resBody_.seb[seb_body], apdat_.resBody_.img[img_body
				], frame2, apdat_.resBody_, img_head, physique_);
		}

		public void DrawInteract(bririlin.unity.ui.Graphics g, int x, int y, int img_body
			, int img_head, int seb_hand, int direction, int type, int frame, int timing)
		{
			int seb_body = data.Character.SEB_BODY_INTERACT[direction];
			int seb_head = data.Character.SEB_HEAD_MOVE[direction];
			// Body and head are drawn separately with the same 0/1 bob. The head sits 8 pixels up
			// and comes from the move-head table rather than from dirChangeKind_.
			apdat_.DrawSeb(g, x, y, apdat_.resBody_.seb[seb_body], apdat_.resBody_.img[img_body
				], frame / timing % 2);
			int offsetX = 0;
			int offsetY = -8;
			apdat_.DrawSeb(g, x, y + frame / timing % 2 + offsetY + offsetX, apdat_.resHead_.
				seb[seb_head], apdat_.resHead_.img[img_head], 0);
		}

		public void DrawFishing(bririlin.unity.ui.Graphics g, int x, int y, int img_body
			, int img_head, int seb_hand, int direction, int type, int frame, int timing)
		{
			int seb_body = data.Character.SEB_BODY_FISHING[direction];
			int seb_head = data.Character.SEB_HEAD_MOVE[direction];
			// Driven by the frame argument. Before 116 it cycles every 4 ticks, wrapping at
			// STATE_TAIKYOKU. From 116 to 145 it holds the STATE_RAZIKON frame, and from 146 on
			// the STATE_SHABON frame.
			int frame2 = frame / 4 % STATE_TAIKYOKU;
			if (frame >= 116 && frame < 146)
			{
				frame2 = STATE_RAZIKON;
			}
			else if (frame >= 118)
			{
				frame2 = STATE_SHABON;
			}
			apdat_.DrawSebHuman(g, x, y, apdat_.resBody_.seb[seb_body], apdat_.resBody_.img[img_body
				], frame2, apdat_.resBody_, img_head, physique_);
		}

		public void DrawFishingChallenge(bririlin.unity.ui.Graphics g, int x, int y, int
			 img_body, int img_head, int seb_hand, int direction, int type, int frame, int timing
			)
		{
			// Body animation 20 is used for every direction.
			int seb_body = 20;
			int seb_head = data.Character.SEB_HEAD_MOVE[3];
			int frame2 = frame / 4 % STATE_TAIKYOKU;
			// The frame argument drives a timeline. From 84 to 143, frames 21 and 22 alternate
			// every 4 ticks; from 144 to 163, every 2 ticks; from 164 to 183, every tick. From 184
			// to 213 it holds 21, from 214 to 243 STATE_RAZIKON, and from 244 STATE_SHABON. Frame
			// 150: 150/2 = 75, and 75 % 2 = 1, giving frame 22.
			if (frame >= 84 && frame < 144)
			{
				frame2 = frame / 4 % 2 + 21;
			}
			else if (frame >= 144 && frame < 164)
			{
				frame2 = frame / 2 % 2 + 21;
			}
			else if (frame >= 164 && frame < 184)
			{
				frame2 = frame / 1 % 2 + 21;
			}
			else if (frame >= 184 && frame < 214)
			{
				frame2 = 21;
			}
			else if (frame >= 214 && frame < 244)
			{
				frame2 = STATE_RAZIKON;
			}
			else if (frame >= 118)
			{
				frame2 = STATE_SHABON;
			}
			apdat_.DrawSebHuman(g, x, y, apdat_.resBody_.seb[seb_body], apdat_.resBody_.img[img_body
				], frame2, apdat_.resBody_, img_head, physique_);
		}

		public void DrawFishingWait(bririlin.unity.ui.Graphics g, int x, int y, int img_body
			, int img_head, int seb_hand, int direction, int type, int frame, int timing)
		{
			int seb_body = 85;
			// Toggles between frames 0 and 1 every 10 ticks.
			int frame2 = frame / 10 % 2;
			apdat_.DrawSebHuman(g, x, y, apdat_.resBody_.seb[seb_body], apdat_.resBody_.img[img_body
				], frame2, apdat_.resBody_, img_head, physique_);
		}

		public void DrawVehicle(bririlin.unity.ui.Graphics g, int x, int y, int img_body
			, int img_head, int seb_hand, int direction, int type, int frame, int timing)
		{
			// The body animation depends on the vehicle's ride type and direction. rideVehicle_
			// must be set, and its image id is passed to DrawSebHuman as the extra argument.
			int seb_body = GetSebFromRideType(rideVehicle_, direction);
			int frame2 = frame_ / 2 % apdat_.resBody_.seb[seb_body].GetMaxFrame();
			int vehicleImgId = rideVehicle_.GetImgId();
			apdat_.DrawSebHuman(g, x, y, apdat_.resBody_.seb[seb_body], apdat_.resBody_.img[img_body
				], frame2, apdat_.resBody_, img_head, physique_, vehicleImgId);
		}

		public void DrawVehicleRideNormal(bririlin.unity.ui.Graphics g, int x, int y, 
			int img_body, int img_head, int seb_hand, int direction, int type, int frame, int
			 timing)
		{
			int seb_body = data.Character.SEB_BODY_RIDE_NORMAL[direction];
			// Animates from rideOnFrame_ instead of frame_, advancing every two ticks.
			int frame2 = rideOnFrame_ / 2 % apdat_.resBody_.seb[seb_body].GetMaxFrame();
			int vehicleImgId = rideVehicle_.GetImgId();
			apdat_.DrawSebHuman(g, x, y, apdat_.resBody_.seb[seb_body], apdat_.resBody_.img[img_body
				], frame2, apdat_.resBody_, img_head, physique_, vehicleImgId);
		}

		/// <summary>
		/// Maps ride types 0–6 to their per-direction tables. Any other type returns 0, which then
		/// indexes body animation 0.
		/// </summary>
		public int GetSebFromRideType(data.Vehicle v, int direction)
		{
			if (v.GetRideType() == 0)
			{
				return data.Character.SEB_BODY_BICYCLE[direction];
			}
			if (v.GetRideType() == 1)
			{
				return data.Character.SEB_BODY_BOARD[direction];
			}
			if (v.GetRideType() == 2)
			{
				return data.Character.SEB_BODY_RIDE_STAND[direction];
			}
			if (v.GetRideType() == 3)
			{
				return data.Character.SEB_BODY_SANRINSYA[direction];
			}
			if (v.GetRideType() == 4)
			{
				return data.Character.SEB_BODY_KICK_BOARD[direction];
			}
			if (v.GetRideType() == 5)
			{
				return data.Character.SEB_BODY_BALLOON[direction];
			}
			if (v.GetRideType() == 6)
			{
				return data.Character.SEB_BODY_DANBORU[direction];
			}
			return 0;
		}

		/// <summary>
		/// Takes one step per call from (fromX, fromY) toward (toX, toY). It returns true once the
		/// target is reached, with the position snapped onto it. It returns false while still
		/// moving or when it gives up.
		/// </summary>
		public bool Move(float fromX, float fromY, float toX, float toY, double speed
			)
		{
			double speed2 = speed;
			// Already at the target: the method snaps and reports arrival without changing
			// direction_, moveDir_ or depth.
			if (java.lang.JMath.Abs(toX - fromX) == 0 && java.lang.JMath.Abs(toY - fromY) == 
				0)
			{
				this.x_ = toX;
				this.y_ = toY;
				return true;
			}
			float tX = toX - fromX;
			float tY = toY - fromY;
			Human._vec3d.Set(tX, tY, 0);
			Human._vec3d.Normalize();
			float vX;
			// Purely horizontal moves use divisor 80 and all others 100; both are then scaled by
			// 0.8. At speed 100 straight right, vX = 1 × 1.25 × 0.8 = 1.0 per call. On a diagonal,
			// each component is 0.707 × 1.0 × 0.8 ≈ 0.566.
			if (tY == 0.0f)
			{
				vX = Human._vec3d.GetX() * ((float)speed2 / 80.0f);
			}
			else
			{
				vX = Human._vec3d.GetX() * ((float)speed2 / 100.0f);
			}
			float vY = Human._vec3d.GetY() * ((float)speed2 / 100.0f);
			vX *= 0.8f;
			vY *= 0.8f;
			// When all four moveDir_ flags are true, the Human gives up without stepping. It shows
			// fukidashi 8, drops its script and heads home. It also sets ignoreHeight_, so this
			// check is skipped while that flag stays set.
			if (!this.ignoreHeight_)
			{
				int blockedCount = 0;
				for (int i = 0; i < 4; i++)
				{
					if (this.moveDir_[i])
					{
						blockedCount++;
					}
				}
				if (blockedCount == 4)
				{
					this.SetFukidashi(8, 30, 0);
					this.ignoreHeight_ = true;
					this.ClearScript();
					this.GoToHome();
					this.ResetFootBlock();
					return false;
				}
			}
			this.x_ += vX;
			this.y_ += vY;
			// Facing comes from the step angle in degrees: -45..45 gives 1, 45..135 gives 2,
			// -135..-45 gives 0, and the rest gives 3. A step of (0, 1) is 90°, which gives
			// direction 2.
			double aDeg = System.Math.Atan2(vY, vX) / System.Math.PI * 180.0;
			if (aDeg >= -45 && aDeg < 45)
			{
				this.direction_ = 1;
			}
			else if (aDeg >= 45 && aDeg < 135)
			{
				this.direction_ = 2;
			}
			else if (aDeg < -45 && aDeg >= -135)
			{
				this.direction_ = 0;
			}
			else
			{
				this.direction_ = 3;
			}
			int dX = 0;
			int dY = 0;
			if (vX > 0.0f)
			{
				dX = 1;
			}
			if (vX < 0.0f)
			{
				dX = -1;
			}
			if (vY > 0.0f)
			{
				dY = 1;
			}
			if (vY < 0.0f)
			{
				dY = -1;
			}
			// Probes the cell one unit ahead along the step's signs. afterZ_ is updated only when
			// that cell lies inside the 60×60 map; otherwise it keeps its old value.
			int checkX = (int)(this.x_ + dX);
			int checkY = (int)(this.y_ + dY);
			if (checkX < 0 || checkX >= 60 || checkY < 0 || checkY
				 >= 60)
			{
			}
			else
			{
				this.afterZ_ = form.GameForm.depthMap_[checkX][checkY];
			}
			// Arrival means exactly at the target, or the offset on both axes no larger than this
			// step. tX/tY are measured from fromX/fromY, so passing the current position as from
			// makes this the remaining distance.
			if ((this.x_ == toX && this.y_ == toY) || (java.lang.JMath.Abs(tX) <= java.lang.JMath
				.Abs(vX) && java.lang.JMath.Abs(tY) <= java.lang.JMath.Abs(vY)))
			{
				this.x_ = toX;
				this.y_ = toY;
				// Records the arrival cell and its depth. depthMap_ is indexed directly here, so
				// the target must lie inside it.
				this.beforeX_ = (int)this.x_;
				this.beforeY_ = (int)this.y_;
				this.nowZ_ = form.GameForm.depthMap_[(int)this.x_][(int)this.y_];
				for (int i = 0; i < 4; i++)
				{
					this.moveDir_[i] = false;
				}
				this.ResetFootBlock();
				return true;
			}
			return false;
		}

		public void ClearScript()
		{
			this.ClearScript(-1);
		}

		/// <summary>
		/// Blanks only the first scriptLength_ rows with int.MaxValue, then empties the queue and
		/// calls ResetFootBlock.
		/// </summary>
		public void ClearScript(int checkId)
		{
			for (int i = 0; i < this.scriptLength_; i++)
			{
				for (int j = 0; j < this.script_[i].Length; j++)
				{
					this.script_[i][j] = int.MaxValue;
				}
			}
			this.scriptLength_ = 0;
			this.ResetFootBlock();
		}

		/// <summary>
		/// Arguments not given are filled with int.MaxValue, the empty-slot marker.
		/// </summary>
		public void AddScript(int arg0)
		{
			this.Add_script(arg0, int.MaxValue, int.MaxValue, int.MaxValue);
		}

		public void AddScript(int arg0, int arg1)
		{
			this.Add_script(arg0, arg1, int.MaxValue, int.MaxValue);
		}

		public void AddScript(int arg0, int arg1, int arg2)
		{
			this.Add_script(arg0, arg1, arg2, int.MaxValue);
		}

		public void AddScript(int arg0, int arg1, int arg2, int arg3)
		{
			this.Add_script(arg0, arg1, arg2, arg3);
		}

		/// <summary>
		/// Appends a row when there is room; when the queue is full the row is dropped without
		/// notice. Type 3 also turns on route search toward (arg1, arg2), and type 11 sets dig time
		/// to DIG_TIME_MAX. A row whose arg0 is int.MaxValue is not written but is still counted.
		/// </summary>
		private void Add_script(int arg0, int arg1, int arg2, int arg3)
		{
			if (this.scriptLength_ >= this.script_.Length)
			{
				return;
			}
			if (arg0 == 3)
			{
				this.routeSearch_ = true;
				this.goalX_ = arg1;
				this.goalY_ = arg2;
			}
			if (arg0 == 11)
			{
				this.SetDigTime(DIG_TIME_MAX);
			}
			if (arg0 != int.MaxValue)
			{
				this.script_[this.scriptLength_][0] = arg0;
			}
			if (arg0 != int.MaxValue)
			{
				this.script_[this.scriptLength_][1] = arg1;
			}
			if (arg0 != int.MaxValue)
			{
				this.script_[this.scriptLength_][2] = arg2;
			}
			if (arg0 != int.MaxValue)
			{
				this.script_[this.scriptLength_][3] = arg3;
			}
			this.scriptLength_++;
		}

		public void InsertScript(int arg0, int index)
		{
			this.Insert_script(arg0, int.MaxValue, int.MaxValue, int.MaxValue, index);
		}

		public void InsertScript(int arg0, int arg1, int index)
		{
			this.Insert_script(arg0, arg1, int.MaxValue, int.MaxValue, index);
		}

		public void InsertScript(int arg0, int arg1, int arg2, int index)
		{
			this.Insert_script(arg0, arg1, arg2, int.MaxValue, index);
		}

		public void InsertScript(int arg0, int arg1, int arg2, int arg3, int index
			)
		{
			this.Insert_script(arg0, arg1, arg2, arg3, index);
		}

		private void Insert_script(int arg0, int arg1, int arg2, int arg3, int index)
		{
			if (this.scriptLength_ >= this.script_.Length)
			{
				return;
			}
			// Shifts rows from index to the end up by one, starting from the last so nothing is
			// overwritten, then writes the new row. With length 3 and index 1: row 2 moves to 3,
			// row 1 to 2, the new row goes at 1, and the length becomes 4. index must be between 0
			// and scriptLength_. Types 3 and 11 get no extra handling here.
			for (int i = this.scriptLength_ - 1; i >= index; i--)
			{
				this.script_[i + 1][0] = this.script_[i][0];
				this.script_[i + 1][1] = this.script_[i][1];
				this.script_[i + 1][2] = this.script_[i][2];
				this.script_[i + 1][3] = this.script_[i][3];
			}
			this.script_[index][0] = arg0;
			this.script_[index][1] = arg1;
			this.script_[index][2] = arg2;
			this.script_[index][3] = arg3;
			this.scriptLength_++;
		}

		public void RemoveScript(int index)
		{
			if (this.scriptLength_ <= 0)
			{
				return;
			}
			// Shifts later rows down over index, blanks the last filled row with int.MaxValue and
			// shrinks the count. If the new head row has type 16, frame_ restarts from 0.
			for (int i = index; i < this.scriptLength_ - 1; i++)
			{
				this.script_[i][0] = this.script_[i + 1][0];
				this.script_[i][1] = this.script_[i + 1][1];
				this.script_[i][2] = this.script_[i + 1][2];
				this.script_[i][3] = this.script_[i + 1][3];
			}
			this.script_[this.scriptLength_ - 1][0] = int.MaxValue;
			this.script_[this.scriptLength_ - 1][1] = int.MaxValue;
			this.script_[this.scriptLength_ - 1][2] = int.MaxValue;
			this.script_[this.scriptLength_ - 1][3] = int.MaxValue;
			this.scriptLength_--;
			if (this.script_[0][0] == 16)
			{
				this.frame_ = 0;
			}
		}
	}
}
