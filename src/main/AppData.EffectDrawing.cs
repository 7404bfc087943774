/*
 * Draws and advances the transient visual effects kept in effect_. Each entry is a float array
 * whose slot 0 picks the kind, whose slots 1 and 2 hold a world position and whose slot 3 is, for
 * most kinds, a tick counter. DrawEffect walks the list forward, subtracts the camera offset and
 * draws sprites, numbers or text for each kind; several kinds first find a human by id and copy
 * that human's position into slots 1 and 2. UpdateEffect walks the list backward, advancing
 * counters and motion and removing each entry when its lifetime ends, and a few kinds change game
 * state when they start or expire. Both methods must agree on what each slot means for every kind.
 */
using System;

using bririlin.unity.ui;
using bririlin.unity.util;
using form;




namespace main {
 public partial class AppData {

  /// <summary>
  /// Entries are drawn in list order, so later ones paint over earlier ones. An entry whose kind
  /// matches no branch draws nothing. Branches that follow a human overwrite eff[1] and eff[2] with
  /// that human's current position, so the stored position tracks the human between frames.
  /// </summary>
  public void DrawEffect(Graphics g, int camX, int camY) {
   for(int i=0;i<effect_.Size();i++) {
    // Entries are stored untyped and cast back to float[]; past slot 0, each branch reads its own
    // slots, and these must match what UpdateEffect writes.
    float[] eff = (float[])effect_.ElementAt(i);
    
    int kind = (int)eff[0];
    if (kind == data.effect.EffectSetting.EFF_BLOCK_HAPPEN) {
     float eff1 = (float)(eff[1] - camX);
     float eff2 = (float)(eff[2] - camY);

     // The frame cycles through 0, 1 and 2, moving on every two ticks; for example, eff[3]=5 gives
     // 5/2=2 and then 2%3=2.
     resEffect_.DrawSeb(g, (int)eff1, (int)eff2, 2, ((int)eff[3])/2%3);
	} else if (kind==data.effect.EffectSetting.EFF_GET_MONEY) {
     float eff1 = (float)(eff[1] - camX);
     float eff2 = (float)(eff[2] - camY);

     // The amount is drawn one pixel left of the point, and sprite 10 of the same sheet is placed
     // 3 pixels further right per digit, so 4 digits put it at x+13.
     DrawNumImage(g, RESCOM_SEB_NUM_GET_MONEY, (long)((int)eff[4]), (int)eff1-1, (int)eff2, 2);
     int keta = GameForm.GetKeta((int)eff[4]);
     resCom_.DrawSeb(g, (int)eff1+1+(keta)*3, (int)eff2, RESCOM_SEB_NUM_GET_MONEY, 10);

     // A marker value of 1 in eff[5] adds an extra resGame_ sprite above and to the left of the
     // number.
     if ((int)eff[5] == 1) {
      resGame_.DrawSeb(g, (int)eff1-8, (int)eff2-9, 85);
     }
	} else if (kind==data.effect.EffectSetting.EFF_GET_CHIP) {
     // This kind shifts the anchor 27 pixels right. The trailing glyph and the icon are then
     // placed left of it by 3 pixels per digit, so longer numbers push them further left.
     float eff1 = (float)(eff[1] - camX + 27);
     float eff2 = (float)(eff[2] - camY);

     DrawNumImage(g, RESCOM_SEB_CHIP_NUM_1 , (long)((int)eff[4]), (int)eff1-1, (int)eff2, 2);
     int keta = GameForm.GetKeta((int)eff[4]);
     resCom_.DrawSeb(g, (int)eff1+1-(keta)*3-10, (int)eff2, RESCOM_SEB_CHIP_NUM_1, 12);
    float eff1_2 = (float)(eff[1] - camX + 27);
    float eff2_2 = (float)(eff[2] - camY);
     // eff[5] chooses which frame of the base icon sheet is shown beside the number.
     int chipKind = (int)eff[5];
     resCom_.DrawSeb(g, (int)eff1_2-1-(keta)*3-26, (int)eff2_2-3, RESCOM_SEB_BASE_ICON, chipKind);
	} else if (kind==data.effect.EffectSetting.EFF_GET_SCORE) {
     float eff1 = (float)(eff[1] - camX);
     float eff2 = (float)(eff[2] - camY-5);
     int keta_space = 3;
     int score = (int)eff[4];
     int keta = GameForm.GetKeta(score);
     // Positive scores use sheet 37, while zero or negative scores use the red number sheet. Both
     // place sprite 10 at x-9 minus 3 pixels per digit.
     if (score > 0) {
      DrawNumImage(g, 37 , (long)((int)eff[4]), (int)eff1-1+1, (int)eff2, 2);
      resCom_.DrawSeb(g, (int)eff1-(keta)*keta_space-14+5, (int)eff2, 37, 10);
     } else {
      DrawNumImage(g, RESCOM_SEB_NUM_06_RED , (long)((int)eff[4]), (int)eff1-1+1, (int)eff2, 2);
      resCom_.DrawSeb(g, (int)eff1-(keta)*keta_space-14+5, (int)eff2, RESCOM_SEB_NUM_06_RED, 10);
     }
	} else if (kind==data.effect.EffectSetting.EFF_NOLMALIZE_VOTE) {
     float eff1 = (float)(eff[1] - camX);
     float eff2 = (float)(eff[2] - camY-5);
     int uraMainPainId = (int)eff[6];
     Balloon uraMainPain = null;
     // Only the label text depends on this flag; the color, font size and spacing are the same
     // either way.
     if (GameDefines.ISForShenHe == false) {
      uraMainPain = new Balloon("自然UP",unchecked((int)0xff0c45fb));
     } else {
      uraMainPain = new Balloon("自然上升",unchecked((int)0xff0c45fb));
     }
     uraMainPain.FontSize=8;
     uraMainPain.SetSpace(-1, -1, -2, -2, null);
     // The balloon is drawn 15 pixels right of the point and 5 pixels below it, with the y value
     // already raised by 5.
     uraMainPain.Draw(g, eff1+15, eff2+5);
	} else if (kind==data.effect.EffectSetting.EFF_VOTE) {
     // For this kind, eff[3] is the age (vx), eff[4] the stat index, eff[5] the signed change and
     // eff[6] the product id of the followed human. A negative change switches to the alternate
     // sprite set (isMainPain).
     int vx = (int)eff[3];
     int voteType = (int)eff[4];
     int num = (int)eff[5];
     int oldValue = 0;
     int newValue = 0;
     Boolean isMainPain = false;
     if (num < 0) {
      isMainPain = true;
     }
     float afx = 0;
     float afy = 0;

     int humanId = (int)eff[6];
     // A linear search for the human whose productId_ matches eff[6]. If no human matches, nothing
     // is drawn for this entry.
     for (int iii = 0;iii<GameForm.allHumans_.Size();iii++) {
      game.Human humanTmp = GameForm.allHumans_.ElementAt(iii);
      if (humanTmp.productId_ == humanId) {
       // The stats come from the base human, while the position comes from the matched instance.
       game.Human baseH = humanTmp.GetThisBaseHuman();

       eff[1] = humanTmp.GetQuaX();
       eff[2] = humanTmp.GetQuaY();
       // The fixed offsets add up to x-12 and y-36 from the human's position.
       afx = (float)(eff[1] - camX + 10 -20-2);
       afy = (float)(eff[2] - camY - 5-25-6-7+7);
       if (isMainPain) {
        resCom_.DrawSeb(g, afx, afy, RESCOM_SEB_PROGRESS_PARTS, 18);
       } else {
        resCom_.DrawSeb(g, afx, afy, RESCOM_SEB_PROGRESS_PARTS, 19);
       }
       int paramIndex = 0;
       string paramName = string.Empty;
       // Each of the four stat indexes reads one base stat. The old value is rebuilt as the
       // current stat minus the change, so staSport_ 50 with num 3 shows 47 and then 50. Any other
       // index leaves the name empty and both values at 0.
       switch (voteType) {
        case 0:
         paramIndex = 0;
         paramName = "運動";
         newValue = baseH.staSport_;
         oldValue = baseH.staSport_ - num;
        break;
        case 1:
         paramIndex = 1;
         paramName = "魅力";
         newValue = baseH.staIQ_;
         oldValue = baseH.staIQ_ - num;
        break;
        case 2:
         paramIndex = 2;
         paramName = "ラブ";
         newValue = baseH.staSense_;
         oldValue = baseH.staSense_ - num;
        break;
        case 3:
         paramIndex = 3;
         paramName = "ｶﾘｽﾏ";
         newValue = baseH.staCharm_;
         oldValue = baseH.staCharm_ - num;
        break;
       }
       // The label is drawn twice, first a light copy and then the blue text one pixel higher,
       // which gives it a shadow.
       g.SetFont(GameForm.font10px_);
       g.SetColor(230, 230, 230);
       g.DrawString(paramName, afx+13, afy+4+6, 34);
       g.SetColor(22, 22, 255);
       g.DrawString(paramName, afx+13, afy+4-1+6, 34);

       g.SetFont(GameForm.font12px_);

       // The timeline follows vx. Below 30 the size of the change is shown, from 30 to 35 the old
       // stat, and from 36 on the new stat. For vx 23 to 25 the numbers sit one pixel higher.
       int resultPlus = 0;

       if ((vx >= 23) && (vx < 26)) {
        resultPlus = -1;
       }

       if (vx < 30) {
        // Only the magnitude is drawn, so a change of -4 shows as 4.
        int numNum = num;
        if (numNum < 0) {
         numNum *= -1;
        }
        DrawNumImage(g, RESCOM_SEB_NUM_14, numNum, (int)afx+43, (int)afy+4+resultPlus, 2);
       }
       int numSeb = RESCOM_SEB_NUM_14_BLUE;
       if (isMainPain) {
        numSeb = RESCOM_SEB_NUM_14_RED;
       }
       if ((vx >= 30) && (vx < 36)) {
        DrawNumImage(g, numSeb, oldValue, (int)afx+38, (int)afy+4+resultPlus, 2);
       } else if (vx>=36) {
        DrawNumImage(g, numSeb, newValue, (int)afx+38, (int)afy+4+resultPlus, 2);
       }

       int icon = -1;
       int baseLine = 0;
       int apSubIconMax = 6;
       // The icon steps through five windows of vx: 0-2, 3-8, 9-15, 16-23 and 24-29. These pick
       // frames 13 to 17, or frames 8 to 12 when isMainPain is set, and from vx 30 on no icon is
       // drawn.
       if ((vx >= baseLine+apSubIconMax*0)&&
        (vx < baseLine+apSubIconMax*1-3)) {
        icon = 13;
        if (isMainPain) {
         icon = 8;
        }
       } else if ((vx >= baseLine+apSubIconMax*1-3)&&
         (vx < baseLine+apSubIconMax*2-3)) {
        icon = 14;
        if (isMainPain) {
         icon = 9;
        }
       } else if ((vx >= baseLine+apSubIconMax*2-3)&&
         (vx < baseLine+apSubIconMax*3-2)) {
        icon = 15;
        if (isMainPain) {
         icon = 10;
        }
       } else if ((vx >= baseLine+apSubIconMax*3-2)&&
         (vx < baseLine+apSubIconMax*4)) {
        icon = 16;
        if (isMainPain) {
         icon = 11;
        }
       } else if ((vx >= baseLine+apSubIconMax*4)&&
         (vx < baseLine+apSubIconMax*5)) {
        icon = 17;
        if (isMainPain) {
         icon = 12;
        }
       }
       if (icon != -1) {
        int yadd_ = 0;
        if (isMainPain) {
         yadd_ = 1;
        }
        resCom_.DrawSeb(g, (int)afx+13+14, (int)afy+4-3+yadd_, RESCOM_SEB_PROGRESS_PARTS, icon);
       }
       // Only positive changes get this second animation: frame 20 for vx 30-32, frame 21 for
       // 33-35 and frame 22 for 36-38.
       if (!isMainPain) {
        int line = -1;
        int subLine = 30;
        if ((vx >= subLine)&&(vx < subLine+3)) {
         line = 20;
        }
        if ((vx >= subLine+3)&&(vx < subLine+3+3)) {
         line = 21;
        }
        if ((vx >= subLine+6)&&(vx < subLine+6+3)) {
         line = 22;
        }
        if (line != -1) {
         resCom_.DrawSeb(g, (int)afx+13+6, (int)afy+4-13, RESCOM_SEB_PROGRESS_PARTS, line);
        }
       }
       // The search stops at the first match, so at most one human is drawn per entry.
       break;
      }
     }
	} else if (kind==data.effect.EffectSetting.EFF_GET_APPOINT_PRESCRIPTION) {
     // nowExp starts from eff[5] and is replaced by the human's nowUpExpRest_ when one matches.
     // This loop does not break, so every matching human draws a gauge and the last one sets afx
     // and afy. With no match, both stay 0 and the number is drawn relative to the screen origin.
     int fuki = 0;
     int scriptKind = (int)eff[4];
     int nowExp = (int)eff[5];
     float afx = 0;
     float afy = 0;
     int humanId = (int)eff[6];
     for (int iii = 0;iii<GameForm.allHumans_.Size();iii++) {
      game.Human humanTmp = GameForm.allHumans_.ElementAt(iii);
      if (humanTmp.productId_ == humanId) {
       game.Human baseH = humanTmp.GetThisBaseHuman();
       nowExp = (int)humanTmp.nowUpExpRest_;

       eff[1] = humanTmp.GetQuaX();
       eff[2] = humanTmp.GetQuaY();
       afx = (float)(eff[1] - camX + 10);
       afy = (float)(eff[2] - camY - 5-25-6);
       int gx = 0;
		
       int needNextLvExp = baseH.GetNeedNextLvExp();
       int nowExp2 = baseH.GetNowExp();
		
       gx = 31;
       // The gauge is 31 pixels wide and is filled from the base human's exp needed for the next
       // level and its current exp.
       DrawExpGauge(g, gx, (int)afx-10, (int)afy+11, needNextLvExp, nowExp2);
      }
     }
     int keta = GameForm.GetKeta(nowExp);
     int space = 8;
     // The number is shifted left by space/2 = 4 pixels per digit to center it, so 3 digits move
     // it 12 pixels.
     DrawNumImage(g, RESCOM_SEB_NUM_05_GREEN , nowExp + fuki, (int)afx+8-space/2*keta+9, (int)afy+0, 1);
     resCom_.DrawSeb(g, (int)afx-1-space/2*keta+9, (int)afy+0, RESCOM_SEB_NUM_05_GREEN, 10);
     int mx = 0;
     int my = 0;

     resGame_.DrawSeb(g, (int)afx-11+mx-space/2*keta+9-4, (int)afy+1-3, 86);
     // eff[7] equal to 1 adds the same extra marker sprite that EFF_GET_MONEY uses.
     if ((int)eff[7] == 1) {
      resGame_.DrawSeb(g, (int)afx-7, (int)afy+11-21, 85);
     }
	} else if (kind==data.effect.EffectSetting.EFF_MULTI_EXPLODE) {
     float eff1 = (float)(eff[1] - camX);
     float eff2 = (float)(eff[2] - camY);

     // The frame alternates between 0 and 1 every 4 ticks, over a 20-tick lifetime.
     resEffect_.DrawSeb(g, (int)eff1, (int)eff2, 14, ((int)eff[3]/4)%2);
	} else if (kind==data.effect.EffectSetting.EFF_SUIRYU) {
     float eff1 = (float)(eff[1] - camX);
     float eff2 = (float)(eff[2] - camY);

     resEffect_.DrawSeb(g, (int)eff1, (int)eff2, 16, ((int)eff[3]/4)%2);
	} else if (kind==data.effect.EffectSetting.EFF_HADOU) {
     float eff1 = (float)(eff[1] - camX);
     float eff2 = (float)(eff[2] - camY);

     // EFF_HADOU and EFF_EXPLODE share the five frames of sheet 3. EFF_HADOU advances every 4
     // ticks and EFF_EXPLODE every 2, so each reaches frame 4 just as its 20- or 10-tick lifetime
     // in UpdateEffect ends.
     resEffect_.DrawSeb(g, (int)eff1, (int)eff2, 3, ((int)eff[3]/4)%5);
	} else if (kind==data.effect.EffectSetting.EFF_EXPLODE) {
     float eff1 = (float)(eff[1] - camX);
     float eff2 = (float)(eff[2] - camY);

     resEffect_.DrawSeb(g, (int)eff1, (int)eff2, 3, ((int)eff[3]/2)%5);
	} else if (kind==data.effect.EffectSetting.EFF_GET_ITEM) {
     float eff1 = (float)(eff[1] - camX+4);
     float eff2 = (float)(eff[2] - camY-26);
     int cnt = (int)eff[3];
     try {
      // The item is drawn twice: first a copy scaled by scaledFrame_[cnt] with a value of cnt*6+60
      // (60 to 234 over 30 ticks), then an unscaled copy with 0 over it. scaledFrame_ therefore
      // needs 30 entries. Any exception is caught and logged with the item kind, and the loop goes
      // on to the next entry.
      DrawScaledTransItemImage(g, (int)eff1, (int)eff2, (float)(scaledFrame_[cnt]), cnt*6+60, data.Item.GetSebFromKind((int)eff[4]));
      DrawScaledTransItemImage(g, (int)eff1, (int)eff2, 1.0f, 0, data.Item.GetSebFromKind((int)eff[4]));
     } catch (Exception e) {
      Log.Print("AppData EFF_GET_ITEMでエラー  (int)eff[4] : "+(int)eff[4]);
     }
	} else if (kind==data.effect.EffectSetting.EFF_TENTACLE_WAIT) {
     float eff1 = (float)(eff[1] - camX);
     float eff2 = (float)(eff[2] - camY);

     resEffect_.DrawSeb(g, (int)eff1, (int)eff2, 6, 1);
	} else if (kind==data.effect.EffectSetting.EFF_TENTACLE_FIXED) {
     float eff1 = (float)(eff[1] - camX);
     float eff2 = (float)(eff[2] - camY);

     resEffect_.DrawSeb(g, (int)eff1, (int)eff2, 7, 1);
	} else if (kind==data.effect.EffectSetting.EFF_BIRTH) {
     float eff1 = (float)(eff[1] - camX);
     float eff2 = (float)(eff[2] - camY);
     // A speech-bubble text is drawn at the point; its lifetime of 100 ticks is set in
     // UpdateEffect.
     DrawFukidashi(g, (int)eff1, (int)eff2, "誕生");
	} else if ((kind == data.effect.EffectSetting.EFF_LIGHT) || (kind == data.effect.EffectSetting.EFF_DARK)) {
     float eff1 = (float)(eff[1] - camX);
     float eff2 = (float)(eff[2] - camY);

     // The frame flips every 7 ticks; only the sprite sheet differs between light and dark.
     int masuAni = ( (int)(eff[3])/7)%2;
     if (kind == data.effect.EffectSetting.EFF_LIGHT) {
      resEffect_.DrawSeb(g, (int)eff1, (int)eff2, 15, masuAni);
     }
     if (kind == data.effect.EffectSetting.EFF_DARK) {
      resEffect_.DrawSeb(g, (int)eff1, (int)eff2, 19, masuAni);
     }
	} else if (kind==data.effect.EffectSetting.EFF_WATER_MINE) {
     // eff[6] is a delay that UpdateEffect counts down. Only at 0 is the sprite drawn and are the
     // event side effects applied. These repeat on every drawn frame: showTalk30_ is set to 40
     // while ExEventFlag_[8] is false, and SetExEventFlagTrue is called with 10008.
     if (eff[6] == 0) {
      float eff1 = (float)(eff[1] - camX);
      float eff2 = (float)(eff[2] - camY);
      int masuAni = (int)(eff[4]);
      resGame_.DrawSeb(g, (int)eff1, (int)eff2, 102, masuAni);
      if (GameForm.ExEventFlag_[8] == false) {
       GameForm.showTalk30_ = 40;
      }
      GameForm.SetExEventFlagTrue(10008);
     }
	} else if (kind==data.effect.EffectSetting.EFF_ITEM_BALLOON) {
     float eff1 = (float)(eff[1] - camX);
     float eff2 = (float)(eff[2] - camY);

     int chipKindSeb = 0;
     // The chip parameter is mapped to frame 0, 1 or 2, and any other value falls back to frame 0.
     if (eff[6] == data.Chip.PARAM_SCENE) {
      chipKindSeb = 0;
     } else if (eff[6] == data.Chip.PARAM_CHARM) {
      chipKindSeb = 1;
     } else if (eff[6] == data.Chip.PARAM_ATMOS) {
      chipKindSeb = 2;
     }
     resEffect_.DrawSeb(g, (int)eff1, (int)eff2, 8, chipKindSeb);
	} else if (kind==data.effect.EffectSetting.EFF_QUESTIONICON) {
     float eff1 = (float)(eff[1] - camX);
     float eff2 = (float)(eff[2] - camY);

     int chipKindSeb = (int)eff[6];
     resCom_.DrawSeb(g, (int)eff1, (int)eff2, 60, chipKindSeb);
	} else if (kind==data.effect.EffectSetting.EFF_HOTMASU) {
     float eff1 = (float)(eff[1] - camX);
     float eff2 = (float)(eff[2] - camY);

     // A six-frame cycle with one frame per 4 ticks.
     int index = (((int)(eff[3])/4)%6);
     resGame_.DrawSeb(g, (int)eff1, (int)eff2, 92, index);
	} else if (kind==data.effect.EffectSetting.EFF_WHOLEFLASH) {
     float eff1 = (float)(eff[1] - camX);
     float eff2 = (float)(eff[2] - camY);
     int paintNum = 0;
     resGame_.DrawSeb(g, (int)eff1, (int)eff2, 38, paintNum);
	} else if (kind==data.effect.EffectSetting.EFF_WIN_MES) {
     float eff1 = (float)(eff[1] - camX);
     float eff2 = (float)(eff[2] - camY + (float)eff[5] - 7);
     int eff2_before = (int)eff[2] - camY;
     int timerBarW = 11;
     // With no timer left (eff[8] <= 0), the icon is chosen from eff[10], which UpdateEffect
     // raises each tick, in the windows 0-5, 6-8, 9-11 and 12-14; from 15 on no icon is drawn.
     // These sprites use the unshifted y, while the number uses the y shifted by eff[5]-7.
     if ((int)eff[8] <= 0) {
      int limitV = (int)eff[10];
      int addIcon = 0;
      if ((limitV >= 0) && (limitV < 2+4)) {
       addIcon = 0;
      } else if ((limitV >= 2+4) && (limitV < 5+4)) {
       addIcon = 1;
      } else if ((limitV >= 5+4) && (limitV < 8+4)) {
       addIcon = 2;
      } else if ((limitV >= 8+4) && (limitV < 11+4)) {
       addIcon = 3;
      }
      if (limitV < 11+4) {
       resCom_.DrawSeb(g, (int)eff1, (int)eff2_before, 14, addIcon);
      }
     } else {
      resCom_.DrawSeb(g, (int)eff1, (int)eff2_before, 12, 0);

      // The fill is clipped to eff[8]/eff[9] of an 11-pixel bar, so eff[8]=3 with eff[9]=6 shows 5
      // pixels. The clip is cleared right after so it does not cut off later effects.
      g.SetClip((int)eff1+2, (int)eff2_before, (int)(((((float)eff[8])/((float)eff[9]))*((float)timerBarW))), 6);
      resCom_.DrawSeb(g, (int)eff1, (int)eff2_before, 12, 1);
      g.ClearClip();
     }
     int contin_c = (int)eff[12];
     // eff[12] chooses the number sheet, and eff[3] is the value shown.
     DrawNumImage(g, contin_c, (int)eff[3], (int)eff1, (int)eff2);
	} else if (kind==data.effect.EffectSetting.EFF_ADD_LOVE) {
     float eff1 = 0;
     float eff2 = 0;
     int humanId = (int)eff[8];
     for (int iii = 0;iii<GameForm.allHumans_.Size();iii++) {
      game.Human humanTmp = GameForm.allHumans_.ElementAt(iii);
      if (humanTmp.productId_ == humanId) {
       game.Human baseH = humanTmp.GetThisBaseHuman();

       eff[1] = humanTmp.GetQuaX();
       eff[2] = humanTmp.GetQuaY();
       eff1 = (float)(eff[1] - camX + 1);
       eff2 = (float)(eff[2] - camY - 5 -20 +5);

       // The rise is looked up by age: LVUP_MOVE[age] for ages 0 to 9, then held at LVUP_MOVE[10].
       // The table therefore needs at least 11 entries.
       int age = (int)eff[3];
       if (age < 10) {
        eff2 -= LVUP_MOVE[age];
       } else {
        eff2 -= LVUP_MOVE[10];
       }
       int aniIndex = 6;
       // Frames 6 and 7 alternate every 4 ticks.
       int aniCntoffset = ((int)eff[3]/4)%2;
       aniIndex += aniCntoffset;
       resGame_.DrawSeb(g, (int)eff1, (int)eff2, 34, aniIndex);
      }
     }
	} else if (kind==data.effect.EffectSetting.EFF_GET_BLOCK) {
     float eff1 = (float)(eff[1] - camX);
     float eff2 = (float)(eff[2] - camY);
     int blockId = (int)eff[6];
     data.Block.DrawBlock(g, blockId, (int)eff1, (int)eff2);
	} else if (kind==data.effect.EffectSetting.EFF_GET_CHIP1) {
     float eff1 = (float)(eff[1] - camX);
     float eff2 = (float)(eff[2] - camY);

     int chipKind = (int)eff[6];
     int chipDir = (int)eff[8];
     // A throwaway Chip is built only to carry the kind and direction into DrawOrgImg.
     data.Chip tmpChip = new data.Chip();
     tmpChip.kind_ = chipKind;
     tmpChip.dir_ = chipDir;

     tmpChip.DrawOrgImg(g, (int)eff1, (int)eff2, chipDir);
	} else if (kind==data.effect.EffectSetting.EFF_MAX_ROSEEN) {
     float eff1 = (float)(eff[1] - camX);
     float eff2 = (float)(eff[2] - camY);
     int eff_cnt = (int)eff[3];
     int twinkle = ((int)eff_cnt/4)%2;

     // Alpha starts at 295 and falls 12 per tick, clamped to 0..255. Tick 3 gives 259, clamped to
     // 255; tick 10 gives 175; and from tick 25 it is 0.
     int layerA = 255-(int)eff[3]*12+40;
     if (layerA < 0) {
      layerA =0;
     }
     if (layerA > 255) {
      layerA = 255;
     }

     // On lower screen quality this effect is not drawn at all, though it still moves and expires
     // in UpdateEffect.
     if (IsScreenQualityHigh()) {
      g.SetRenderMode(1, layerA, 255-layerA );
      resEffect_.DrawSeb(g, (int)eff1, (int)eff2, 12, twinkle);
      g.SetRenderMode();
     }
	} else if (kind==data.effect.EffectSetting.EFF_MARKER) {
     float eff1 = (float)(eff[1] - camX);
     float eff2 = (float)(eff[2] - camY);
     int eff_cnt = (int)eff[3];
     int twinkle = ((int)eff_cnt/8)%2;
     int eff1_before = (int)eff1;
     int eff2_before = (int)eff2-36;
     // The blend mode is set once for the whole grid and reset after it, so it does not leak into
     // later draws.
     g.SetRenderMode(1, 175, 80);

     int temp1 = 0;
     int temp2 = 0;
     for (int iii = 0;iii < (int)eff[8];iii++) {
      for (int jjj = 0;jjj < (int)eff[9];jjj++) {
       // This lays out an eff[8] by eff[9] isometric grid. Each step in iii moves (+14,-7) and
       // each step in jjj moves (-14,-7), so iii=1 and jjj=2 land at (-14,-21).
       temp1 = iii*14-jjj*14;
       temp2 = (iii+jjj)*(-7);
       resCom_.DrawSeb(g, (int)eff1+temp1, (int)eff2+temp2, RESCOM_SEB_OCCUR_SPOT_MASU, twinkle);
      }
     }
     g.SetRenderMode();
	} else if (kind==data.effect.EffectSetting.EFF_CHIP_SPAWN) {
     float eff1 = (float)(eff[1] - camX);
     float eff2 = (float)(eff[2] - camY);
     int eff_cnt = (int)eff[3];
     // Four frames, one per 3 ticks. The grid is drawn 36 pixels above the chip.
     int twinkle = ((int)eff_cnt/3)%4;
     int eff1_before = (int)eff1;
     int eff2_before = (int)eff2-36;
     g.SetRenderMode(1, 230, 25);

     int temp1 = 0;
     int temp2 = 0;
     for (int iii = 0;iii < (int)eff[8];iii++) {
      for (int jjj = 0;jjj < (int)eff[9];jjj++) {
       temp1 = iii*14-jjj*14;
       temp2 = (iii+jjj)*(-7);
       resEffect_.DrawSeb(g, eff1_before+temp1, eff2_before+temp2, 13, twinkle);
      }
     }
     // The chip fades in as layerA drops 30 per tick from 295, clamped to 0..255. Tick 2 gives
     // 235, tick 9 gives 25, and from tick 10 the value is 0. The two blend weights always sum to
     // 255.
     int layerA = 255-(int)eff[3]*30+40;
     if (layerA < 0) {
      layerA =0;
     }
     if (layerA > 255) {
      layerA = 255;
     }
     g.SetRenderMode(1, 255-layerA, layerA );
     data.Chip chipInfo = chipData_[(int)eff[6]];
     // Only the kind is copied from chipData_[eff[6]]; the direction comes from eff[7], and a
     // fresh Chip is drawn.
     data.Chip tmpChip = new data.Chip(chipInfo.kind_, 0, 0);
     tmpChip.dir_ = (int)eff[7];
     tmpChip.Draw(g, (int)eff1, (int)eff2, 0);
     g.SetRenderMode();
	} else if (kind==data.effect.EffectSetting.EFF_BLOCK_SPAWN) {
     float eff1 = (float)(eff[1] - camX);
     float eff2 = (float)(eff[2] - camY);
     int eff_cnt = (int)eff[3];
     int twinkle = ((int)eff_cnt/3)%4;
     int eff1_before = (int)eff1;
     int eff2_before = (int)eff2-36;
     g.SetRenderMode(1, 230, 25);

     int temp1 = 0;
     int temp2 = 0;

     for (int iii = 0;iii < (int)eff[8];iii++) {
      for (int jjj = 0;jjj < (int)eff[9];jjj++) {
       temp1 = iii*14-jjj*14;
       temp2 = (iii+jjj)*(-7);
       resEffect_.DrawSeb(g, eff1_before+temp1, eff2_before+temp2, 13, twinkle);
      }
     }
     // The same as chip spawn, but the value drops 20 per tick, so tick 5 gives 195 and tick 11
     // gives 75.
     int layerA = 255-(int)eff[3]*20+40;
     if (layerA < 0) {
      layerA =0;
     }
     if (layerA > 255) {
      layerA = 255;
     }
     g.SetRenderMode(1, 255-layerA, layerA );
     data.Block blockInfo = blockData_[(int)eff[6]];
     data.Block tmpBlock = new data.Block();
     tmpBlock.kind_ = blockInfo.kind_;
     // The block's look variant comes from eff[7] rather than from the stored block.
     tmpBlock.mitameRand_ = (int)eff[7];
     tmpBlock.Draw(g, (int)eff1, (int)eff2);
     g.SetRenderMode();
	} else if (kind==data.effect.EffectSetting.EFF_TIMER_ZERO) {
     float eff1 = (float)(eff[1] - camX);
     float eff2 = (float)(eff[2] - camY);
     resEffect_.DrawSeb(g, (int)eff1, (int)eff2, 21, 2);
    }
   }
  }




  /// <summary>
  /// Walking from the end means RemoveElementAt(i) only shifts entries that have already been
  /// visited, so none are skipped. An entry whose kind matches no branch is never removed here.
  /// </summary>
  public void UpdateEffect() {
		
   for(int i=this.effect_.Size()-1;i>=0;i--) {
    float[] eff = (float[])(this.effect_.ElementAt(i));
    int kind = (int)eff[0];
    if (kind==data.effect.EffectSetting.EFF_BLOCK_HAPPEN) {
     eff[3]++;
     if (eff[3]>=6) {
      this.effect_.RemoveElementAt(i);
     }
	} else if (kind==data.effect.EffectSetting.EFF_GET_MONEY) {
     // moneyMove_ is indexed by the counter, so this kind (40 ticks) needs 40 entries and
     // EFF_GET_CHIP (60 ticks) needs 60.
     eff[2] -= this.moneyMove_[(int)eff[3]];
     eff[3]+=1;
     if (eff[3]>=40) {
      this.effect_.RemoveElementAt(i);
     }
	} else if (kind==data.effect.EffectSetting.EFF_GET_CHIP) {
     eff[2] -= this.moneyMove_[(int)eff[3]];
     eff[3]+=1;
     if (eff[3]>=60) {
      this.effect_.RemoveElementAt(i);
     }
	} else if (kind==data.effect.EffectSetting.EFF_GET_SCORE) {
     // EFF_GET_SCORE and EFF_NOLMALIZE_VOTE use scoreMove_ for indexes 0 to 39.
     eff[2] -= this.scoreMove_[(int)eff[3]];
     eff[3]+=1;
     if (eff[3]>=40) {
      this.effect_.RemoveElementAt(i);
     }
	} else if (kind==data.effect.EffectSetting.EFF_NOLMALIZE_VOTE) {
     eff[2] -= this.scoreMove_[(int)eff[3]];
     eff[3]+=1;
     if (eff[3]>=40) {
      this.effect_.RemoveElementAt(i);
     }
	} else if (kind==data.effect.EffectSetting.EFF_VOTE) {
     // Lasts 70 ticks. The draw windows for EFF_VOTE cover vx 0 to 38, and after that only the
     // final number is shown.
     eff[3]+=1;
     if (eff[3]>=70) {
      this.effect_.RemoveElementAt(i);
     }
	} else if (kind==data.effect.EffectSetting.EFF_GET_APPOINT_PRESCRIPTION) {
     eff[3]+=1;
     if (eff[3]>=70) {
      this.effect_.RemoveElementAt(i);
     }
	} else if (kind==data.effect.EffectSetting.EFF_MULTI_EXPLODE) {
     eff[3]+=1;
     if (eff[3]>=20) {
      this.effect_.RemoveElementAt(i);
     }
	} else if (kind==data.effect.EffectSetting.EFF_SUIRYU) {
     eff[3]+=1;
     if (eff[3]>=20) {
      this.effect_.RemoveElementAt(i);
     }
	} else if (kind==data.effect.EffectSetting.EFF_HADOU) {
     eff[3]+=1;
     if (eff[3]>=20) {
      this.effect_.RemoveElementAt(i);
     }
	} else if (kind==data.effect.EffectSetting.EFF_EXPLODE) {
     eff[3]+=1;
     if (eff[3]>=10) {
      this.effect_.RemoveElementAt(i);
     }
	} else if (kind==data.effect.EffectSetting.EFF_GET_ITEM) {
     eff[3]+=1;
     if (eff[3]>=30) {
      this.effect_.RemoveElementAt(i);
     }
	} else if (kind==data.effect.EffectSetting.EFF_TENTACLE_WAIT) {
     eff[3]+=1;
     // A drift of ±0.2 is chosen once, when eff[4] is still 0. eff[5] then grows by 0.2 per tick
     // and is added to y, so the effect speeds up as it falls.
     if (eff[4]==0) {
      switch (Random(2)) {
       case 0:
        eff[4] = -0.2f;
       break;
       case 1:
        eff[4] = 0.2f;
       break;
      }
     }
     eff[5]+=0.2f;
     eff[1]+=eff[4];
     eff[2]+=eff[5];
     if (eff[3]>=20) {
      this.effect_.RemoveElementAt(i);
     }
	} else if (kind==data.effect.EffectSetting.EFF_TENTACLE_FIXED) {
     eff[3]+=1;
     if (eff[4]==0) {
      switch (Random(2)) {
       case 0:
        eff[4] = -0.2f;
       break;
       case 1:
        eff[4] = 0.2f;
       break;
      }
     }
     eff[5]+=0.2f;
     eff[1]+=eff[4];
     eff[2]+=eff[5];
     if (eff[3]>=20) {
      this.effect_.RemoveElementAt(i);
     }
	} else if (kind==data.effect.EffectSetting.EFF_BIRTH) {
     eff[3]+=1;
     if (eff[3]>=100) {
      this.effect_.RemoveElementAt(i);
     }
	} else if ((kind == data.effect.EffectSetting.EFF_LIGHT) || (kind == data.effect.EffectSetting.EFF_DARK)) {
     eff[3]+=1;
     // eff[5] rises 0.12 per tick and is capped at 0, so a negative start slows to rest: -1.2
     // stops after 10 ticks.
     eff[5] += ((float)(12)/100.0f);
     if (eff[5] > 0) {
      eff[5] = 0;
     }
     eff[2]+=eff[5];
     if (eff[3]>=60) {
      this.effect_.RemoveElementAt(i);
     }
	} else if (kind==data.effect.EffectSetting.EFF_WATER_MINE) {
     // The delay in eff[6] runs out first. Only then do the counter and the motion begin, which
     // matches DrawEffect drawing only at eff[6]==0.
     if (eff[6] > 0) {
      eff[6]--;
     } else {
      eff[3]+=1;
      eff[5] += ((float)(12)/100.0f);
      if (eff[5] > 0) {
       eff[5] = 0;
      }
      eff[2]+=eff[5];
      if (eff[3]>=60) {
       this.effect_.RemoveElementAt(i);
      }
     }
	} else if (kind==data.effect.EffectSetting.EFF_ITEM_BALLOON) {
     eff[3]+=1;
     if (eff[4]==0) {
      switch (Random(2)) {
       case 0:
        eff[4] = -0.2f;
       break;
       case 1:
        eff[4] = 0.2f;
       break;
      }
     }
     eff[5]+=0.2f;
     eff[1]+=eff[4];
     eff[2]+=eff[5];
     if (eff[3]>=20) {
      this.effect_.RemoveElementAt(i);
     }
	} else if (kind==data.effect.EffectSetting.EFF_QUESTIONICON) {
     eff[3]+=1;
     if (eff[4]==0) {
      switch (Random(2)) {
       case 0:
        eff[4] = -((float)(Random(44))/100.0f);
       break;
       case 1:
        eff[4] = ((float)(Random(44))/100.0f);
       break;
      }
     }
     // Random gravity is added each tick. When y passes the floor in eff[8], y is mirrored back
     // above the floor and the speed is reversed and cut to 80%. With floor 100, y 104 becomes 96
     // and a speed of 5 becomes -4.
     eff[5]+=((float)(Random(30))/100.0f);
     eff[1]+=eff[4];
     eff[2]+=eff[5];
     if (eff[2] >= eff[8]) {
      float dddy = eff[8]- eff[2];
      eff[2] += ((float)(2)*dddy);
      eff[5] *= -0.8f;
     }
     if (eff[3]>=60) {
      this.effect_.RemoveElementAt(i);
     }
	} else if (kind==data.effect.EffectSetting.EFF_WHOLEFLASH) {
     if (eff[3] == 0) {
      // This runs only on the first update, while the counter is still 0, so the dig points are
      // added once per effect.
      GameForm.AddDigPoint((int)eff[6]);
     }
     eff[3]+=1;
     if (eff[4]==0) {
      switch (Random(2)) {
       case 0:
        eff[4] = -((float)(Random(44))/100.0f);
       break;
       case 1:
        eff[4] = ((float)(Random(44))/100.0f);
       break;
      }
     }
     eff[5]+=((float)(Random(30))/100.0f);
     eff[1]+=eff[4];
     eff[2]+=eff[5];
     if (eff[2] >= eff[8]) {
      float dddy = eff[8]- eff[2];
      eff[2] += ((float)(2)*dddy);
      eff[5] *= -0.8f;
     }
     if (eff[3]>=60) {
      this.effect_.RemoveElementAt(i);
     }
	} else if (kind==data.effect.EffectSetting.EFF_HOTMASU) {
     if (eff[3] == 0) {
      // Medals are added once, on the first update, before the counter moves on.
      GameForm.AddMedal((int)eff[6]);
     }
     eff[3]+=1;
     if (eff[4]==0) {
      switch (Random(2)) {
       case 0:
        eff[4] = -((float)(Random(44))/100.0f);
       break;
       case 1:
        eff[4] = ((float)(Random(44))/100.0f);
       break;
      }
     }
     eff[5]+=((float)(Random(30))/100.0f);
     eff[1]+=eff[4];
     eff[2]+=eff[5];
     if (eff[2] >= eff[8]) {
      float dddy = eff[8]- eff[2];
      eff[2] += ((float)(2)*dddy);
      eff[5] *= -0.8f;
     }
     if (eff[3]>=60) {
      this.effect_.RemoveElementAt(i);
     }
	} else if (kind==data.effect.EffectSetting.EFF_WIN_MES) {
     eff[10]+=1;
     // eff[7] is the remaining life, tested before it is decremented, so the entry goes when the
     // value was 0 or below. eff[5] moves by eff[4], which decays by a factor of 0.8 each tick (1,
     // 0.8, 0.64, ...) and is snapped to 0 once it falls below 0.1.
     if (eff[7]--<=0) {
      this.effect_.RemoveElementAt(i);
     }
     eff[5] -= eff[4];
     eff[4] *= 0.8f;
     if (eff[4]<0.1) {
      eff[4] = 0;
     }
	} else if (kind==2) {
     eff[3]--;
     if (eff[3]<=1) {
      this.effect_.RemoveElementAt(i);
     }
	} else if (kind==data.effect.EffectSetting.EFF_ADD_LOVE) {
     eff[3]+=1;
     // After the increment, LVUP_MOVE is read at indexes 1 to 9.
     int revoCount =(int)eff[3];
     if ( revoCount < 10) {
      eff[2] -= LVUP_MOVE[revoCount];
     }
     if (eff[3]>=40) {
      this.effect_.RemoveElementAt(i);
     }
	} else if ((kind==data.effect.EffectSetting.EFF_GET_BLOCK) || (kind == data.effect.EffectSetting.EFF_GET_CHIP1)) {
     eff[3]+=1;

     if (eff[4]==0) {
      switch (Random(2)) {
       case 0:
        eff[4] = -0.2f;
       break;
       case 1:
        eff[4] = 0.2f;
       break;
      }
     }
     // Any positive speed is reset to -0.1, so the item keeps rising slowly. On expiry at 20
     // ticks, a firework effect is added at the final position shifted by (14,10).
     eff[5]+=0.25f;
     if (eff[5]>0) {
      eff[5]=-0.1f;
     }
     eff[2]+=eff[5];
     if (eff[3]>=20) {
      this.effect_.RemoveElementAt(i);

      float eff1 = eff[1];
      float eff2 = eff[2];

      // 打ち上がり花火
      AddEffectSummonHanabi2((int)eff1+14, (int)eff2+10);
     }
	} else if (kind==data.effect.EffectSetting.EFF_MAX_ROSEEN) {
     eff[3]+=1;
     if (eff[4]==0) {
      switch (Random(2)) {
       case 0:
        eff[4] = -0.2f;
       break;
       case 1:
        eff[4] = 0.2f;
       break;
      }
     }
     // The rise speed is picked again each tick from five negative values, which gives a jittery
     // climb, while the horizontal drift stays as first chosen. It lasts 80 ticks.
     switch (Random(5)) {
      case 0:
       eff[5]=-0.1f;
      break;
      case 1:
       eff[5]=-0.3f;
      break;
      case 2:
       eff[5]=-0.5f;
      break;
      case 3:
       eff[5]=-0.2f;
      break;
      case 4:
       eff[5]=-0.32f;
      break;
     }
     eff[1]+=eff[4];
     eff[2]+=eff[5];
     if (eff[3]>=80) {
      this.effect_.RemoveElementAt(i);
     }
	} else if (kind==data.effect.EffectSetting.EFF_MARKER) {
     eff[3]+=1;
     if (eff[3]>=80) {
      this.effect_.RemoveElementAt(i);
     }
	} else if (kind==data.effect.EffectSetting.EFF_CHIP_SPAWN) {
     eff[3]+=1;
     if (eff[3]>=12) {
      this.effect_.RemoveElementAt(i);
     }
	} else if (kind==data.effect.EffectSetting.EFF_BLOCK_SPAWN) {
     eff[3]+=1;
     if (eff[3]>=12) {
      this.effect_.RemoveElementAt(i);
     }
    } else if (kind==data.effect.EffectSetting.EFF_TIMER_ZERO) {
     // The velocity is held in eff[6] and eff[7], and gravity adds 0.5 to the vertical part each
     // tick. eff[5] counts up to eff[8]; then eff[10] decides the action and the entry is removed.
     float gravity = 0.5f;
     int state = (int)eff[10];
     eff[1]+=eff[6];
     eff[2]+=eff[7];
     eff[7] += gravity;
     eff[5]++;
     if (eff[5] >= eff[8]) {

      if (state == 0) {

       // State 0 adds love to the animal whose product id is in eff[9]. The amount is 1 +
       // floor(sqrt(staSense_)) / (level/3+1), doubled, then doubled again for each human with id_
       // eff[11] who likes this animal kind, then scaled by the held count of comp item 6. For
       // example, sense 50 and level 4 give 1+7/2=4, then 8, then 16 when the animal is liked,
       // then 120*16/100=19 with effVal_ 10 and a count of 2.
       int humanId = (int)eff[9];
       data.Animal animal = GameForm.GetAnimalFromProductId(humanId);
       if (animal != null) {
        int humanIdForUse = (int)eff[11];
					
        int loveValue = 1;
        loveValue += (int)(System.Math.Sqrt(GameForm.GetHumanBaseData(humanIdForUse).staSense_))/((animal.GetLv()/3)+1);
        loveValue *= 2;
					
        for (int jjj=0;jjj<GameForm.allHumans_.Size();jjj++) {
         game.Human hTmp = GameForm.allHumans_.ElementAt(jjj);
         if (hTmp.id_ == humanIdForUse) {
          if (animal.kind_ == hTmp.likeAnimalKind_) {
           loveValue *= 2;
          }
         }
        }
					
        int udeidx = 6;
        Assets.Scripts.data.CompItem citem = GetTargetCompItem(udeidx);
        int ude = GameForm.GetHaveCompItem(udeidx);
        loveValue = ((100+(citem.effVal_*ude))*loveValue)/100;
					
        animal.AddLove(loveValue);
       }
      } else if (state == 1) {
       // State 1 calls SubInterest(-10) on every human whose id_ matches eff[9]. Other states do
       // nothing before removal.
       int humanId = (int)eff[9];
       for (int iii=0;iii<GameForm.allHumans_.Size();iii++) {
        game.Human humanTmp = GameForm.allHumans_.ElementAt(iii);
        if (humanTmp.id_ == humanId) {
         humanTmp.SubInterest(-10);
        }
       }
      }

      this.effect_.RemoveElementAt(i);
     }
    }
   }
  }




 }
}
