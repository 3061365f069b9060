/*
 * Runs one frame of whichever event sub-form type_ selects, and adds entries to the form's menu
 * list. Update3 branches on type_, reads key pulses, repeats and soft labels, and moves the shared
 * counters frame_, page_, select_ and value2_ forward or lets the player skip ahead. A branch ends
 * its form by returning Pop()'s result; every other path falls through to return false. Several
 * branches also fire events, set user flags or push further SubForms, so their order of calls
 * decides what is queued next. AddMenu grows menus_ by one {menuId, state} pair per call.
 */
namespace form {

public partial class SubForm : MyFormBase {
	
	public bool Update3() {
		if(type_ == 39) {
			// Ends by itself once frame_ reaches the last value of STAMPASSOCIATION_ANIME; before
			// that, the key check pops early, but this frame still returns false.
			if(frame_ >= STAMPASSOCIATION_ANIME[STAMPASSOCIATION_ANIME.Length-1]) {
				return Pop();
			}else {
				if(canvas_.CheckKeyPulse(1048576)||(kairo.common.cfg.Config.DEBUG_CMD&&canvas_.CheckKeyState(64))) {
					Pop();
				}
			}
		}else if(type_ == 40) {
			if(frame_ == 1&&page_ == 0) {
				apdat_.PlayJingle(7);
			}
			UpdateEffect();
			// Pages 0 and 1 treat frame 40 as their end; page 2 uses STAMP_TIME_ALL[2], which
			// gates both the skip and the commit below.
			int PAGE2_TIME=40;
			if(page_ == 2) {
				PAGE2_TIME = STAMP_TIME_ALL[2];
			}
			if(page_ == 2) {
				// ary1 holds the stamps printed on the current card; at 30 it is cleared and
				// value2_ counts full cards, so ary1.Size()+30*value2_ below is the overall stamp
				// position (value2_=1 with 4 on the card gives 34).
				if(ary1.Size() >= 30) {
					//インフォメーションの印刷中の表示を消す
					ary1.RemoveAllElements();
					value2_++;
				}
				if(frame_ >= STAMP_TIME_ALL[0]) {
					//スタンプの表示
					if(frame_ < STAMP_TIME_ALL[1]) {
						// stf is the frame within one stamp cycle whose length is the last
						// STAMP_TIME value; a stamp lands each time stf hits STAMP_TIME[3].
						int stf = (frame_-STAMP_TIME_ALL[0])%STAMP_TIME[STAMP_TIME.Length-1];
						if(stf == STAMP_TIME[3]) {
							apdat_.PlaySe(11);
							// Moves the next pending stamp from the head of ary2 to ary1, so this
							// relies on ary2 still holding an entry whenever a cycle reaches that
							// frame.
							int order = ((java.lang.JInteger)ary2.ElementAt(0)).IntValue();
							ary1.AddElement(new java.lang.JInteger(order));
							ary2.RemoveElementAt(0);
							
							object[] p = null;
							//今の印刷位置を算出
							int order2 = ary1.Size()+30*value2_;
							// A prize matches when element [1] of its int[] equals the overall
							// position just printed; element [2] of that int[] is the id shown in
							// the effect.
							for(int i = 0;i < prizeList_.Size();i++) {
								object[] ao = (object[])prizeList_.ElementAt(i);
								int[] aI = (int[])ao[1];
								if(aI[1] == order2) {
									p = ao;
									break;
								}
							}
							if(p != null) {
								int[] aI = (int[])p[1];
								int id = aI[2];
								//印刷するごとにエフェクトを表示する
								int ix = 103+19*((ary1.Size()-1)%6);
								int iy = 92+19*((ary1.Size()-1)/6);
								AddEffectVStop(21,ix,iy,0,id);
								// ary3 collects the matched prizes so that closing page 2 can open
								// one form per prize.
								ary3.AddElement(p);
								AddEffectAnime(22,ix+10,iy-5,10,0);
								apdat_.PlaySe(19);
							}
						}
						//スタンプ表示のループ
						if(stf == STAMP_TIME[STAMP_TIME.Length-1]-1) {
							// At a cycle's last frame, frame_ jumps ahead by STAMP_TIME[0], which
							// moves where the next cycle starts.
							frame_ += STAMP_TIME[0];
						}
					}
				}
			}
			
			if(canvas_.CheckKeyPulse(1048576)||(kairo.common.cfg.Config.DEBUG_CMD&&canvas_.CheckKeyState(64))) {
				// Before the page's end time, pages 0 and 1 jump straight to it; on page 2 a press
				// before then does nothing.
				if(frame_ < PAGE2_TIME) {
					if(page_ == 0||page_ == 1) {
						frame_ = PAGE2_TIME;
					}
				}else if(frame_ >= PAGE2_TIME) {
					if(page_ == 0||page_ == 1) {
						frame_ = 0;
						page_++;
					}else {
						if(page_ == 2) {
							//スタンプの反映
							for(int i = 0;i < request_.stampNum_;i++) {
								udat_.stamp_list_.AddElement(new java.lang.JInteger(request_.stampIcon_));
								if(udat_.stamp_list_.Size() >= 30) {
									udat_.stamp_list_.RemoveAllElements();
									udat_.stamp_endCardNum_++;
									udat_.SetCreateNewStampCard();
									if(!apdat_.CheckAlreadyEvent(303)) {
										apdat_.ExecEvent(303,null,null);
									}
								}
							}
							// Each prize gathered in ary3 gets its own SubForm of type 41, pushed
							// before this form pops.
							for(int i = 0;i < ary3.Size();i++) {
								object[] p = (object[])ary3.ElementAt(i);
								SubForm ufm = new SubForm(41);
								ufm.stampPrizeData_ = p;
								Push(ufm);
							}
						}
						return Pop();
					}
				}
			}
		}else if(type_ == TYPE_CAMERA_MOVE) {
			formMan_.DrawAllForms();
			// Both camera branches move a point toward cameraMovePos and reuse apdat_.camera.v as
			// a scratch vector, overwriting it every frame.
			int[] p = cameraMovePos;
			kairo.unity.m3d4.util3d.Vector3D k2 = game.Camera.pos;
			kairo.unity.m3d4.util3d.Vector3D k1 = apdat_.camera.v;
			float rn = (float)java.lang.JMath.Sqrt((double)((p[0]-k2.x_)*(p[0]-k2.x_)+(p[1]-k2.y_)*(p[1]-k2.y_)));
			// rn is the distance left and rn2 is this frame's step length; the step is taken from
			// RateConvert of rn.
			float rn2 = game.GameUtil.RateConvert(rn,10,150,5,26,true);
			// Once the distance left is shorter than one step, the camera snaps exactly onto the
			// target and the form ends.
			if(rn < rn2) {
				game.Camera.pos.x_ = p[0];
				game.Camera.pos.y_ = p[1];
				game.Camera.cursor_pos.x_ = p[0];
				game.Camera.cursor_pos.y_ = p[1];
				return Pop();
			}else {
				// Scales the offset to length rn2: an offset of (30,40) gives rn=50, so the camera
				// moves (30,40)*rn2/50 along the same direction.
				k1.x_ = (p[0]-k2.x_)*rn2/rn;
				k1.y_ = (p[1]-k2.y_)*rn2/rn;
				game.Camera.pos.Add(k1);
				game.Camera.cursor_pos.Add(k1);
				apdat_.frmGame_.SetAllDraw();
			}
		}else if(type_ == TYPE_CAMERACURSOR_MOVE) {
			formMan_.DrawAllForms();
			int[] p = cameraMovePos;
			kairo.unity.m3d4.util3d.Vector3D k2 = game.Camera.cursor_pos;
			kairo.unity.m3d4.util3d.Vector3D k1 = apdat_.camera.v;
			float rn = (float)java.lang.JMath.Sqrt((double)((p[0]-k2.x_)*(p[0]-k2.x_)+(p[1]-k2.y_)*(p[1]-k2.y_)));
			float rn2 = game.GameUtil.RateConvert(rn,10,150,5,26,true);
			// Clears cursorCnt_ on every frame of the move.
			apdat_.camera.cursorCnt_ = 0;
			if(rn < rn2) {
				game.Camera.cursor_pos.x_ = p[0];
				game.Camera.cursor_pos.y_ = p[1];
				// Here the cursor is the point that moves, and the camera position copies it, with
				// the camera rect recalculated after each change.
				game.Camera.pos.Set(game.Camera.cursor_pos);
				apdat_.camera.SetCameraRect();
				// If the camera was catching, arrival switches it to state 1 and hands focus
				// tracking back to the game form.
				if(apdat_.camera.isCatching_) {
					apdat_.camera.ChangeState(1);
					apdat_.camera.isCatching_ = false;
					apdat_.frmGame_.trackingFocus_ = true;
				}
				return Pop();
			}else {
				k1.x_ = (p[0]-k2.x_)*rn2/rn;
				k1.y_ = (p[1]-k2.y_)*rn2/rn;
				game.Camera.cursor_pos.Add(k1);
				game.Camera.pos.Set(game.Camera.cursor_pos);
				apdat_.camera.SetCameraRect();
				apdat_.frmGame_.SetAllDraw();
			}
		}else if(type_ == TYPE_FULLMOON) {
			if(frame_ == 1&&page_ == 1) {
				apdat_.PlayJingle(7);
			}
			int[] anime = null;
			// value1_ 0 plays a two-page sequence (FULLMOON_ANIME, then FULLMOON_PYRAMIDCHARM);
			// value1_ 1 plays the single UFO animation.
			if(value1_ == 0) {
				if(page_ == 0) {
					anime = FULLMOON_ANIME;
				}else if(page_ == 1) {
					anime = FULLMOON_PYRAMIDCHARM;
				}
			}else if(value1_ == 1) {
				anime = FULLMOON_ANIME_UFO;
			}

			if(canvas_.CheckKeyPulse(1048576)||(kairo.common.cfg.Config.DEBUG_CMD&&canvas_.CheckKeyState(64))) {
				if(value1_ == 0) {
					// Each press skips to the next stop: PYRAMID_CHARMUP_ANIME[2]-10, then [3],
					// then the animation end. These stops come from PYRAMID_CHARMUP_ANIME on both
					// pages.
					if(frame_ < anime[anime.Length-1]) {
						if(frame_ < PYRAMID_CHARMUP_ANIME[2]-10) {
							frame_ = PYRAMID_CHARMUP_ANIME[2]-10;
						}else if(frame_ < PYRAMID_CHARMUP_ANIME[3]) {
							frame_ = PYRAMID_CHARMUP_ANIME[3];
						}else {
							frame_ = anime[anime.Length-1];
						}
					}else if(frame_ >= anime[anime.Length-1]) {
						if(page_ == 0) {
							page_ = 1;
							frame_ = 0;
						}else if(page_ == 1) {
							return Pop();
						}
					}
				}else if(value1_ == 1) {
					if(frame_ < anime[anime.Length-1]) {
						frame_ = anime[anime.Length-1];
					}else if(frame_ >= anime[anime.Length-1]) {
						return Pop();
					}
				}
			}
		}else if(type_ == TYPE_PYRAMID_CONTEST) {
			formMan_.DrawAllForms();
			// Page 0 advances by itself at PC_ALL[0] and returns false for that frame without
			// reading keys.
			if(page_ == 0) {
				int num = PC_ALL[page_];
				if(frame_ >= num) {
					page_++;
					frame_ = 0;
					return false;
				}
			}
			if(canvas_.CheckKeyPulse(1048576)||(kairo.common.cfg.Config.DEBUG_CMD&&canvas_.CheckKeyState(64))) {
				// A page counts as finished 10 frames after its PC_ALL length.
				int tm = PC_ALL[page_]+10;
				if(frame_ < tm) {
					if(page_ == 2||page_ == 3||page_ == 4) {
						// Pages 2 to 4 skip in stages (PC_CYCLE3[2], [3], [5]) before jumping to
						// the page end.
						if(frame_ < PC_CYCLE3[2]) {
							frame_ = PC_CYCLE3[2];
						}else if(frame_ < PC_CYCLE3[3]) {
							//決定まてのタメを少なく
							frame_ = PC_CYCLE3[3];
						}else if(frame_ < PC_CYCLE3[5]) {
							//矢印が上に上がりきるまで
							frame_ = PC_CYCLE3[5];
						}else {
							frame_ = tm;
						}
					}else {
						frame_ = tm;
					}
				}else {
					if(page_ >= PC_ALL.Length-1) {
						// nm is the medal for this run and nm2 the medal for the best recorded
						// score; nm picks the event and flag, while the one-time event needs nm2
						// to reach that tier too.
						int nm = GetContestMedalId();
						int nm2 = GetContestMedalId(udat_.contestTopScore_);
						// The first saved string and the user name, joined by a tab, become the
						// argument of the medal events.
						string nm3 = apdat_.save_.strs[0]+"\t"+udat_.GetUserName();
						if(nm == 0) {
							if(!apdat_.CheckAlreadyEvent(TYPE_TENANT_BUILDINFO)) {
								apdat_.ExecEvent(TYPE_TENANT_BUILDINFO,null,null);
							}else {
								apdat_.ExecEvent(TYPE_TENANT_BUILDINFO_RENEWAL,null,null);
							}
							udat_.OnEventFlg(2097152);
							if(!apdat_.CheckAlreadyEvent(313)) {
								apdat_.ExecEvent(313,nm3,null);
							}
						}else if(nm == 1) {
							apdat_.ExecEvent(TYPE_TENANT_BUILD_START,null,null);
							// The flags 4194304 and 8388608 set here are the ones the rank-5
							// requirement branch reads later to pick a medal name.
							udat_.OnEventFlg(4194304);
							if(nm2 >= 1&&!apdat_.CheckAlreadyEvent(312)) {
								apdat_.ExecEvent(312,nm3,null);
							}
						}else if(nm == 2) {
							apdat_.ExecEvent(TYPE_TENANT_BUILD_END,null,null);
							udat_.OnEventFlg(8388608);
							if(nm2 >= 2&&!apdat_.CheckAlreadyEvent(311)) {
								apdat_.ExecEvent(311,nm3,null);
							}
						}else {
							apdat_.ExecEvent(TYPE_SPFLOOR_DICTIONARY,null,null);
							udat_.OnEventFlg(16777216);
							if(nm2 == 3&&!apdat_.CheckAlreadyEvent(310)) {
								apdat_.ExecEvent(310,nm3,null);
							}
						}
						// The best score keeps the higher of itself and the sum of
						// pyramidP_[11..13]; the three parts are always stored.
						int sum0 = pyramidP_[11]+pyramidP_[12]+pyramidP_[13];
						if(udat_.contestTopScore_ < sum0) {
							udat_.contestTopScore_ = sum0;
						}
						udat_.contestScorePri_[0] = pyramidP_[11];
						udat_.contestScorePri_[1] = pyramidP_[12];
						udat_.contestScorePri_[2] = pyramidP_[13];
						udat_.OnEventFlg(33554432);
						apdat_.frmGame_.PlayMainBGM();
						return Pop();
					}
					page_++;
					frame_ = 0;
				}
			}
			
		}else if(type_ == TYPE_INFORM_SPACE) {
			// Logs on every frame this form is active.
			kairo.unity.util.Log.Info("//---------- スペースを知らせる ----------",null);
			formMan_.DrawAllForms();
			udat_.UpdateTruck();
			apdat_.UpdateEffect();
			if(frame_ >= INFORM_SPACE_ANIME[INFORM_SPACE_ANIME.Length-1]) {
				apdat_.frmGame_.drawsNewSpaceRect_ = false;
				return Pop();
			}else {
				if(canvas_.CheckKeyPulse(1048576)||(kairo.common.cfg.Config.DEBUG_CMD&&canvas_.CheckKeyState(64))) {
					// Pressing jumps to the end only once frame_ has reached the second-to-last
					// stop; the form then pops on the next frame that reaches the end check.
					if(frame_ >= INFORM_SPACE_ANIME[INFORM_SPACE_ANIME.Length-2]) {
						frame_ = INFORM_SPACE_ANIME[INFORM_SPACE_ANIME.Length-1];
					}
				}
			}
		}else if(type_ == TYPE_PYRAMID_ASSOCIATION) {
			if(canvas_.CheckKeyPulse(1048576)||(kairo.common.cfg.Config.DEBUG_CMD&&canvas_.CheckKeyState(64))) {
				// At rank 6 or above, a press only closes the form.
				if(udat_.pyramidRank_ >= 6) {
					//ピラミッドランクが最大
					Pop();
					return false;
				}else {
					if(isConfirm_) {
						return Pop();
					}else {
						if(select_ == 0) {
							{/////昇格//////
								// The rank branches below test the rank before AddPyramidRank
								// raises it, so rank 0 means the first promotion.
								if(udat_.ChRankUpTerm()) {
									if(udat_.pyramidRank_ == 0) {
										apdat_.ExecEvent(TYPE_CAMERA_MOVE,null,null);
									}else if(udat_.pyramidRank_ == 1) {
										apdat_.ExecEvent(TYPE_CAMERACURSOR_MOVE,null,null);
										apdat_.ExecEvent(TYPE_FULLMOON,udat_.GetUserName(),null);
										udat_.OnEventFlg(16384);
										udat_.OnEventFlg(32768);
										apdat_.AddPopupMessage(23,null);
										udat_.OnEventFlg(TYPE_TENANT_INFO_CLERKROOM);
										udat_.OnEventFlg(1024);
										apdat_.AddPopupMessage(13,data.ClerkData.SKILL_NAME[3]);
									}else if(udat_.pyramidRank_ == 2) {
										apdat_.ExecEvent(TYPE_PYRAMID_CONTEST,null,null);
										//ピラミッドランク3クリア報酬
										SubForm ufm = new SubForm(TYPE_GET_OBJ_FROM_AWARD);
										ufm.getObjType_ = 2;
										ufm.getObjValue_ = data.TenantData.tenantData_elevator.id_;
										apdat_.Push(ufm);
										apdat_.ExecEvent(154,null,null);
									}else if(udat_.pyramidRank_ == 3) {
										apdat_.ExecEvent(TYPE_INFORM_SPACE,null,null);
										//ピラミッドランク4クリア報酬
										SubForm ufm = new SubForm(TYPE_GET_OBJ_FROM_AWARD);
										ufm.getObjType_ = 2;
										ufm.getObjValue_ = data.TenantData.tenantData_magicCarpet.id_;
										apdat_.Push(ufm);
										apdat_.ExecEvent(155,null,null);
									}else if(udat_.pyramidRank_ == 4) {
										apdat_.ExecEvent(TYPE_PYRAMID_ASSOCIATION,null,null);
									}else if(udat_.pyramidRank_ == 5) {
										apdat_.ExecEvent(TYPE_CUSTOMER_AP_PY,null,null);
										//ピラミッドランク6クリア報酬
										SubForm ufm = new SubForm(TYPE_GET_OBJ_FROM_AWARD);
										ufm.getObjType_ = 2;
										ufm.getObjValue_ = data.TenantData.tenantData_sphinx.id_;
										apdat_.Push(ufm);
										apdat_.ExecEvent(156,null,null);
									}
									apdat_.RemoveAllMenuForms();
									udat_.AddPyramidRank();
									// Event 162 follows only when the new rank is between 1 and 5.
									if(udat_.pyramidRank_ >= 1&&udat_.pyramidRank_ <= 5) {
										apdat_.ExecEvent(162,null,null);
									}
								}else {
									if(udat_.pyramidRank_ == 0) {
										// When the requirement is not met, the event shown depends
										// on the current rank and receives chRankUpTermDataAry[0]
										// as a string.
										apdat_.ExecEvent(TYPE_CUSTOMER_AP_APPLY,game.UserData.chRankUpTermDataAry[0]+"",null);
									}else if(udat_.pyramidRank_ == 1) {
										apdat_.ExecEvent(TYPE_CUSTOMER_AP_COUNTRY,game.UserData.chRankUpTermDataAry[0]+"",null);
									}else if(udat_.pyramidRank_ == 2) {
										apdat_.ExecEvent(TYPE_CUSTOMER_AP_HEART,game.UserData.chRankUpTermDataAry[0]+"",null);
									}else if(udat_.pyramidRank_ == 3) {
										apdat_.ExecEvent(TYPE_CAPSTONE_LIST,game.UserData.chRankUpTermDataAry[0]+"",null);
									}else if(udat_.pyramidRank_ == 4) {
										apdat_.ExecEvent(TYPE_MUMMY_CHANGE_CLERK,game.UserData.chRankUpTermDataAry[0]+"",null);
									}else if(udat_.pyramidRank_ == 5) {
										// Medal index 3 is the default; flag 4194304 gives 1 and
										// flag 8388608 gives 2, with 4194304 checked first.
										int type = 3; 
										if(udat_.ChEventFlg(4194304)) {
											type = 1; 
										}else if(udat_.ChEventFlg(8388608)) {
											type = 2; 
										}
										apdat_.ExecEvent(TYPE_CAMEL_GET,CONTEST_MEDAL_NAME[type],null);
									}
								}
							}
						}
						Pop();
						return false;
					}
				}
			}else if(apdat_.IsPushSoftLabel(3)) {
				Pop();
			}
		}else if(type_ == TYPE_CUSTOMER_AP_PY) {
			//YES or NO
			int tmp = 2;
			if(canvas_.CheckKeyRepeat(65536)) {
				select_--;
				// Adding tmp before the modulo keeps select_ within 0..1 when it drops below zero.
				select_ = (select_+tmp)%tmp;
			}
			if(canvas_.CheckKeyRepeat(262144)) {
				select_++;
				select_ = select_%tmp;
			}
			
			//押された時
			if(canvas_.CheckKeyPulse(1048576)||(kairo.common.cfg.Config.DEBUG_CMD&&canvas_.CheckKeyState(64))) {
				if(select_ == 0) {
					//ピラミッドに来る
					udat_.OnEventFlg(8192);
					apdat_.ExecEvent(83,null,null);
					udat_.OnEventFlg(32);
					udat_.OnEventFlg(512);
					udat_.OnEventFlg(2048);
					apdat_.AddPopupMessage(13,data.ClerkData.ACT_NAME[2]);
					apdat_.RemoveAllMenuForms();
				}
				Pop();
			}else if(apdat_.IsPushSoftLabel(3)) {
				Pop();
			}
		}else if(type_ == TYPE_CUSTOMER_AP_APPLY||type_ == TYPE_CUSTOMER_AP_COUNTRY) {
			// Jingle 7 plays on frame 1, and key presses are ignored until MANYHUMAN_ANIME has
			// finished.
			if(frame_ == 1) {
				apdat_.PlayJingle(7);
			}
			if(canvas_.CheckKeyPulse(1048576)||(kairo.common.cfg.Config.DEBUG_CMD&&canvas_.CheckKeyState(64))) {
				if(frame_ >= MANYHUMAN_ANIME[MANYHUMAN_ANIME.Length-1]) {
					if(type_ == TYPE_CUSTOMER_AP_APPLY) {
						udat_.OnEventFlg(8192);
						udat_.OnEventFlg(32);
						udat_.OnEventFlg(512);
						apdat_.AddPopupMessage(13,data.ClerkData.ACT_NAME[2]);
						// Country 0 moves to state 1, and each customer id in its firstAppearData_
						// moves to state 2.
						data.CountryData country = apdat_.countryData_[0];
						country.ChangeState(1);
						for(int i = 0;i < country.firstAppearData_.Length;i++) {
							int id = country.firstAppearData_[i];
							apdat_.customerData_[id].ChangeState(2);
						}
					}else if(type_ == TYPE_CUSTOMER_AP_COUNTRY||type_ == TYPE_CUSTOMER_AP_HEART) {
						// The COUNTRY type instead sets each CustomerData held in ary1 to state 2.
						for(int i = 0;i < ary1.Size();i++) {
							data.CustomerData cd = (data.CustomerData)ary1.ElementAt(i);
							cd.ChangeState(2);
						}
					}
					Pop();
				}
			}
		}else if(type_ == TYPE_CUSTOMER_AP_HEART) {
			// Two pages whose end frames come from CUSTOMER_APHEART_ALL: a press before the end
			// skips to it, and a press after it turns to the next page or pops.
			int mxm = CUSTOMER_APHEART_ALL[page_];
			if(page_ == 1&&frame_ == 1) {
				apdat_.PlaySe(13);
			}
			if(canvas_.CheckKeyPulse(1048576)||(kairo.common.cfg.Config.DEBUG_CMD&&canvas_.CheckKeyState(64))) {
				if(frame_ < mxm) {
					if(page_ == 0) {
						frame_ = mxm;
					}else if(page_ == 1) {
						frame_ = mxm;
					}
				}else if(frame_ >= mxm) {
					if(page_ == 0) {
						frame_ = 0;
						page_++;
					}else {
						return Pop();
					}
				}
			}
		}else if(type_ == TYPE_CAPSTONE_LIST) {
			// The list length is the modulus for wrapping select_, so this relies on ary1 holding
			// at least one entry.
			int length = ary1.Size();
			if(canvas_.CheckKeyRepeat(131072)) {
				select_--;
				select_ = (select_+length)%length;
			}
			if(canvas_.CheckKeyRepeat(524288)) {
				select_++;
				select_ = select_%length;
			}
			
			const int listNum = 5;
			// Keeps select_ inside a 5-row window: with scrollValue_ 2 and select_ 7, 2+5<=7, so
			// scrolling moves to 3 and rows 3 to 7 are shown.
			if(scrollValue_ > select_) {
				scrollValue_ = select_;
			}
			if(scrollValue_+listNum <= select_) {
				scrollValue_ = select_-listNum+1;
			}
			
			//押された時
			if(canvas_.CheckKeyPulse(1048576)||(kairo.common.cfg.Config.DEBUG_CMD&&canvas_.CheckKeyState(64))) {
				int[] ai = (int[])ary1.ElementAt(select_);
				// Only entries whose second value is above zero start capstone placement with
				// build mode 13, keeping the chosen id in capStoneSelectId_.
				if(ai[1] > 0) {
					data.TenantData.ChangeTBMode(13);
					udat_.capStoneSelectId_ = ai[0];
					data.TenantData.tenantBuildId = data.TenantData.tenantData_capStone.id_;
					data.TenantData.tenantBuildInversion = 0;
					apdat_.frmGame_.ChangeState(1);
					formMan_.ChangeCurrentForm(apdat_.frmGame_,false);
					apdat_.frmGame_.SetBuildTenantRect(data.TenantData.tenantData_capStone);
					bool flg_con = true;
					// Until event 133 has run, it fires only when no mapchip has flg_build_ set;
					// otherwise event 61 fires once.
					if(!apdat_.CheckAlreadyEvent(133)) {
						flg_con = false;
						for(int i = 0;i < apdat_.mapchip_.Length;i++) {
							for(int j = 0;j < apdat_.mapchip_[i].Length;j++) {
								game.Mapchip mc = apdat_.mapchip_[i][j];
								if(mc.flg_build_ == true) {
									flg_con = true;
									break;
								}
							}
						}
						if(flg_con == false) {
							apdat_.ExecEvent(133,null,null);
						}
					}
					if(flg_con&&!apdat_.CheckAlreadyEvent(61)) {
						apdat_.ExecEvent(61,null,null);
					}
				}
			}else if(apdat_.IsPushSoftLabel(3)) {
				Pop();
			}
		}else if(type_ == TYPE_MUMMY_CHANGE_CLERK) {
			int mxm = MUMMYCLERK_ANIME_ALL[page_];
			// Page 0 advances by itself at its end frame, returning false that frame; page 1 waits
			// for a press.
			if(page_ == 0&&frame_ >= mxm) {
				frame_ = 0;
				page_++;
				return false;
			}
			if(page_ == 1&&frame_ == 1) {
				apdat_.PlayJingle(7);
			}
			if(canvas_.CheckKeyPulse(1048576)||(kairo.common.cfg.Config.DEBUG_CMD&&canvas_.CheckKeyState(64))) {
				if(frame_ < mxm) {
					if(page_ == 0) {
						frame_ = mxm;
					}else if(page_ == 1) {
						frame_ = mxm;
					}
				}else if(frame_ >= mxm) {
					if(page_ == 0) {
						frame_ = 0;
						page_++;
					}else {
						return Pop();
					}
				}
			}
		}else if(type_ == TYPE_CAMEL_GET) {
			if(frame_ == 1) {
				apdat_.PlayJingle(7);
			}
			if(canvas_.CheckKeyPulse(1048576)||(kairo.common.cfg.Config.DEBUG_CMD&&canvas_.CheckKeyState(64))) {
				// A fixed 40-frame display: the first press skips to frame 40, and the next press
				// closes the form.
				if(frame_ < 40) {
					frame_ = 40;
				}else if(frame_ >= 40) {
					return Pop();
				}
			}
		}else if(type_ == TYPE_UFO||type_ == TYPE_UFO_FALL) {
			int[] anime = null;
			if(type_ == TYPE_UFO) {
				anime = FULLMOON_ANIME_UFO;
				// Sound 19 plays once, on the frame 5 past FULLMOON_ANIME_UFO[4].
				int frameUFO = frame_-FULLMOON_ANIME_UFO[4]-5;
				if(frameUFO == 0) {
					apdat_.PlaySe(19);
				}
			}else if(type_ == TYPE_UFO_FALL) {
				anime = FULLMOON_ANIME_UFO_FALL;
			}
			if(canvas_.CheckKeyPulse(1048576)||(kairo.common.cfg.Config.DEBUG_CMD&&canvas_.CheckKeyState(64))) {
				if(frame_ >= anime[anime.Length-1]) {
					if(type_ == TYPE_UFO) {
						// Closing the UFO form grants the item at index value1_ and shows its
						// name; closing the fall form queues event 164 instead.
						data.ItemData item = apdat_.itemData_[value1_];
						item.AddItem();
						apdat_.AddPopupMessage(15,item.name_);	
					}
					apdat_.frmGame_.PlayMainBGM();
					if(type_ == TYPE_UFO_FALL) {
						//展開続きます
						apdat_.ExecEvent(164,null,null);
					}
					return Pop();
				}
			}
		}
		// Reached by any type not listed and by every frame that did not return Pop()'s result.
		return false;
	}
	
	/// <summary>
	/// Each call copies menus_ into a new array one slot longer, creating an empty one first when
	/// menus_ is null, and puts the pair at the end, so entries keep the order they were added.
	/// </summary>
	private void AddMenu(int menuId,int state) {
		if(menus_ == null) {
			menus_ = new int[0][];
		}
		int[][] ary = new int[menus_.Length+1][];
		if(menus_.Length > 0) {
			java.lang.JSystem.Arraycopy(menus_,0,ary,0,menus_.Length);
		}
		ary[ary.Length-1] = new int[] {menuId,state};
		menus_ = ary;
	}
}

}
