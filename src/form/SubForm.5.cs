/*
 * Runs one update step of a SubForm, a menu or dialog screen whose behaviour is chosen by type_.
 * Each call first advances the shared counters, honours a pending wait_ delay, empties the key
 * buffer when several of four keys are held together, plays any queued jingle and animates three
 * seb entries. It then branches on type_ to read keys and soft labels for that screen. A screen
 * hands work on by pushing a new SubForm of another type (often after setting clerkData_, value1_
 * or other fields on it), by popping itself, by firing events through apdat_, or by making the
 * game or title form current. A dialog or child form kept in dialog_ or subForm_ is read back on a
 * later update. Types with no branch here go to Update2.
 */
using System;
using java.lang;
using kairo.common.cfg;
using kairo.unity.form;
using kairo.unity.ui;
using kairo.unity.util;
using main;
using data;
using game;
using Object = System.Object;
using String = System.String;
using Exception = System.Exception;
namespace form
{
	public partial class SubForm : MyFormBase
	{
		/// <summary>
		/// @see kairo.unity.form.FormBase#update()
		/// </summary>
		public bool _update()
		{
			// Records this method's name in err_method before any step that could fail.
			this.err_method = "update()";
			// Both counters wrap to 0 on reaching int.MaxValue, so they stay in 0..int.MaxValue-1
			// and the +1 never overflows.
			frame_ = (frame_ + 1) % int.MaxValue;
			frame2_ = (frame2_ + 1) % int.MaxValue;
			FormManager fman = FormManager.GetInstance();
			// Cleared at the start of every update; nothing later in this method sets it again.
			untilActiveHide_ = false;

			// While wait_ is positive the form only redraws. With wait_ = 2, the first call draws,
			// drops it to 1 and returns true. The second call draws, drops it to 0 and falls
			// through to the normal input handling in that same call.
			if (wait_ > 0)
			{
				formMan_.DrawAllForms();
				wait_--;

				if (wait_ > 0)
				{
					return true;
				}
			}
			// Counts how many of the keys 131072, 524288, 65536 and 262144 are held this update.
			int key_state_ok_count = 0;

			if (canvas_.CheckKeyState(131072)) key_state_ok_count++;

			if (canvas_.CheckKeyState(524288)) key_state_ok_count++;

			if (canvas_.CheckKeyState(65536)) key_state_ok_count++;

			if (canvas_.CheckKeyState(262144)) key_state_ok_count++;

			// Holding two or more of them at once empties the key buffer, so the repeat and pulse
			// checks below see no input from that combination.
			if (key_state_ok_count > 1)
			{
				canvas_.ClearKeyBuffer();
			}
			//ループカウンター。
			loopCounter_ = (loopCounter_ + 1) % int.MaxValue;

			//ジングル再生
			if (jingle_ != -1)
			{
				// A jingle queued in jingle_ plays on the next update only, because the field is
				// reset to -1 right after.
				apdat_.PlayJingle(jingle_);
			}

			jingle_ = -1;

			//人間キャラ更新
			apdat_.resCom_.seb[19].Frame();
			// Together with seb[19], these entries advance on every update whatever type_ is,
			// before any branch can return.
			apdat_.resCom_.seb[18].Frame();
			apdat_.resCom_.seb[20].Frame();

			//フォーム別の更新
			if (type_ == 1 || type_ == 18)
			{
				// The selection wraps both ways over selectButtons_. With 3 buttons, stepping back
				// from 0 gives (0 - 1 + 3) % 3 = 2.
				if (canvas_.CheckKeyRepeat(262144))
				{
					select_ = (select_ + 1) % selectButtons_.Length;
				}
				else if (canvas_.CheckKeyRepeat(65536))
				{
					select_ = (select_ - 1 + selectButtons_.Length) % selectButtons_.Length;
				}
				else if (canvas_.CheckKeyPulse(1048576) || Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))
				{
					// The chosen index stays in result_ when the form is popped. For type 18,
					// choice 0 also opens AppData.SITE_URL in the browser.
					result_ = select_;
					fman.Pop();

					if (type_ == 18 && result_ == 0)
					{
						Canvas.OpenBrowser(AppData.SITE_URL);
					}
				}
				else if (apdat_.IsPushSoftLabel(3))
				{
					// Soft label 3 closes the menu without setting result_.
					fman.Pop();
				}
			}
			else if (type_ == 2)
			{
				// A dialog pushed earlier from this menu is read once and then dropped. A result
				// of -1 ends the update through RemoveAllMenuForms.
				if (dialog_ != null)
				{
					int dialogTmpResult = dialog_.result_;
					dialog_ = null;

					//応援確認部分。
					if (dialogTmpResult == -1)
					{
						return apdat_.RemoveAllMenuForms();
					}
				}

				// These are offsets for submenus pushed beside the current row. With MENU_SCALE
				// 1.0, MENU_X is (int)(63 - 1) = 62 and MENU_Y is 23, so with row 2 selected the
				// child is placed at y_ + 46.
				int MENU_X = (int)(63f * MENU_SCALE - 1f);

				// FrameMenu returns null while nothing is chosen. Otherwise element 0 holds the
				// chosen menu id.
				int[] tmpMenu = FrameMenu();

				if (tmpMenu != null)
				{
					int tmpMenuId = tmpMenu[0];
					int MENU_Y = (int)(23f * MENU_SCALE);

					// Ids 0, 1, 2, 8 and 12, and 13 when no trade is running, push their form and
					// then fall through to RemoveAllMenuForms below. Ids 3 to 7, 9 and 10 return
					// straight from Push and leave the menu stack as it is. Any id not listed only
					// reaches RemoveAllMenuForms.
					if (tmpMenuId == 0)
					{
						//契約条件情報
						if (!apdat_.CheckAlreadyEvent(27))
						{
							apdat_.ExecEvent(27, null, null);
						}

						base.Push(new SubForm(21));
					}
					else if (tmpMenuId == 1)
					{
						//誠意伝授
						if (udat_.pyramidRank_ == 0 && !apdat_.CheckAlreadyEvent(TYPE_STAMP_PRIZELIST))
						{
							apdat_.ExecEvent(TYPE_STAMP_PRIZELIST, null, null);
						}

						udat_.OnEventFlg(1048576);

						base.Push(new SubForm(TYPE_PYRAMID_ASSOCIATION));
					}
					else if (tmpMenuId == 2)
					{
						udat_.OnEventFlg(1048576);
						base.Push(new SubForm(TYPE_PYRAMID_ASSOCIATION));
					}
					else if (tmpMenuId == 3)
					{
						//生命助言
						return(base.Push(new SubForm(TYPE_CUSTOMER_AP_PY)));
					}
					else if (tmpMenuId == 6)
					{
						//整合力
						return base.Push(new SubForm(3, x_ + MENU_X, y_ + MENU_Y * select_));
					}
					else if (tmpMenuId == 7)
					{
						//感心力
						return base.Push(new SubForm(4, x_ + MENU_X, y_ + MENU_Y * select_));
					}
					else if (tmpMenuId == 4)
					{
						return base.Push(new SubForm(5, x_ + MENU_X, y_ + MENU_Y * select_));
					}
					else if (tmpMenuId == 5)
					{
						//応援付与
						return base.Push(new SubForm(TYPE_STAMP_REQUEST));
					}
					else if (tmpMenuId == 9)
					{
						return base.Push(new SubForm(8, x_ + MENU_X, y_ + MENU_Y * select_));
					}
					else if (tmpMenuId == 10)
					{
						return base.Push(new SubForm(9, x_ + MENU_X, y_ + MENU_Y * select_));
					}
					else if (tmpMenuId == 12)
					{
						base.Push(new SubForm(TYPE_STAMP_REQUEST));
					}
					else if (tmpMenuId == 13)
					{
						ClerkData tmpClerkData;
						CountryData tmpCountryData;
						int phase;
						int moveTime;

						// When tradeData_[0] is non-zero, no country selection opens. Field 5
						// indexes clerkData_, field 2 indexes countryData_, and field 1 divided by
						// 10800 gives phase.
						if (udat_.tradeData_[0] != 0)
						{
							tmpClerkData = apdat_.clerkData_[udat_.tradeData_[5]];
							tmpCountryData = apdat_.countryData_[udat_.tradeData_[2]];
							// Example: tradeData_[1] = 25000 gives phase 2 by integer division.
							// With moveTime_ 5 the remaining count is 3, and ClampMin with 1 is
							// applied to the difference.
							phase = udat_.tradeData_[1] / 10800;
							moveTime = AppData.ClampMin(tmpCountryData.moveTime_ - phase, 1);

							//「%s%sまでは%d日かかります。」
							apdat_.ExecEvent(TYPE_GET_VEHICLE, tmpClerkData.name_ + "\t" + tmpCountryData.name_ + "\t" + moveTime + String.Empty, null);

							// The event text joins the clerk name, country name and day count with
							// tabs. Returning false here skips RemoveAllMenuForms, so the menus
							// stay open.
							return false;
						}
						else
						{
							if (!apdat_.CheckAlreadyEvent(80))
							{
								apdat_.ExecEvent(80, null, null);
							}

							SubForm subForm = new SubForm(TYPE_BUSINESS_COUNTRYSELECT3);
							base.Push(subForm);
						}
					}
					else if (tmpMenuId == 8)
					{
						base.Push(new SubForm(TYPE_BUSINESS_PROJECT));
					}

					return apdat_.RemoveAllMenuForms();
				}
				else if (apdat_.IsPushSoftLabel(7))
				{
					// Soft label 7 pops this menu first, so SubForm(13) is pushed in its place.
					fman.Pop();

					return base.Push(new SubForm(13));
				}
				else if (apdat_.IsPushSoftLabel(13))
				{
					Canvas.OpenBrowser(GameDefines.URL_SITE);
				}
			}
			else if (type_ == 5)
			{
				int[] tmpMenu = FrameMenu();

				if (tmpMenu != null)
				{
					// As in type 2, each chosen id pushes its form and then ends in
					// RemoveAllMenuForms. Ids not listed only close the menus.
					int tmpMenuId = tmpMenu[0];

					if (tmpMenuId == 17)
					{
						//生命助言
						base.Push(new SubForm(TYPE_STAMP_REQUEST));
					}
					else if (tmpMenuId == 18)
					{
						//能力
						if (!apdat_.CheckAlreadyEvent(TYPE_BUSINESS_COUNTRYSELECT3))
						{
							apdat_.ExecEvent(TYPE_BUSINESS_COUNTRYSELECT3, null, null);
						}

						base.Push(new SubForm(35));
						udat_.OffEventFlg(2);
					}
					else if (tmpMenuId == 20)
					{
						//財力
						if (!apdat_.CheckAlreadyEvent(TYPE_BUSINESS_TOUR))
						{
							apdat_.ExecEvent(TYPE_BUSINESS_TOUR, null, null);
						}

						base.Push(new SubForm(TYPE_STAMP_PRIZELIST));
						udat_.OffEventFlg(8);
					}

					return apdat_.RemoveAllMenuForms();
				}
			}
			else if (type_ == 3)
			{
				int[] tmpMenu = FrameMenu();

				if (tmpMenu != null)
				{
					int tmpMenuId = tmpMenu[0];

					// At most one of events 28 and 29 fires per choice. The flag
					// TYPE_TENANT_INFO_CLERKROOM and event 29 are tested only when the first
					// condition fails.
					if (tmpMenuId == 11)
					{
						//得意
						if (udat_.ChEventFlg(32) && !apdat_.CheckAlreadyEvent(28))
						{
							apdat_.ExecEvent(28, null, null);
						}
						else if (udat_.ChEventFlg(TYPE_TENANT_INFO_CLERKROOM) && !apdat_.CheckAlreadyEvent(29))
						{
							apdat_.ExecEvent(29, null, null);
						}

						base.Push(new SubForm(27));
					}
					else if (tmpMenuId == 12)
					{
						//契約条件
						base.Push(new SubForm(TYPE_STAMP_REQUEST));
					}
					else if (tmpMenuId == 13)
					{
						// This is the same trade check as id 13 in the type 2 menu. A non-zero
						// tradeData_[0] reports the remaining days and returns false without
						// closing the menus.
						if (udat_.tradeData_[0] != 0)
						{
							ClerkData tmpClerkData = apdat_.clerkData_[udat_.tradeData_[5]];
							CountryData tmpCountryData = apdat_.countryData_[udat_.tradeData_[2]];
							int phase = udat_.tradeData_[1] / 10800;
							int moveTime = AppData.ClampMin(tmpCountryData.moveTime_ - phase, 1);

							apdat_.ExecEvent(TYPE_GET_VEHICLE, tmpClerkData.name_ + "\t" + tmpCountryData.name_ + "\t" + moveTime + String.Empty, null);

							return false;
						}

						if (!apdat_.CheckAlreadyEvent(80))
						{
							apdat_.ExecEvent(80, null, null);
						}

						base.Push(new SubForm(TYPE_BUSINESS_COUNTRYSELECT3));
					}
					else if (tmpMenuId == 14)
					{
						// Flag 32 in the second flag set is cleared on every choice of id 14,
						// before event 159 is checked.
						udat_.OffEventFlg2(32);

						if (!apdat_.CheckAlreadyEvent(159))
						{
							apdat_.ExecEvent(159, null, null);
						}

						base.Push(new SubForm(32));
					}
					else if (tmpMenuId == 1)
					{
						if (udat_.pyramidRank_ == 0 && !apdat_.CheckAlreadyEvent(TYPE_STAMP_PRIZELIST))
						{
							apdat_.ExecEvent(TYPE_STAMP_PRIZELIST, null, null);
						}

						udat_.OnEventFlg(1048576);
						base.Push(new SubForm(TYPE_PYRAMID_ASSOCIATION));
					}
					else if (tmpMenuId == 2)
					{
						udat_.OnEventFlg(1048576);
						base.Push(new SubForm(TYPE_PYRAMID_ASSOCIATION));
					}
					else if (tmpMenuId == 8)
					{
						base.Push(new SubForm(TYPE_BUSINESS_PROJECT));
					}

					return apdat_.RemoveAllMenuForms();
				}
			}
			else if (type_ == 4)
			{
				//アンケイ財力情報見るフォーム。
				int[] tmpMenu = FrameMenu();

				if (tmpMenu != null)
				{
					int tmpMenuId = tmpMenu[0];

					if (tmpMenuId == 21)
					{
						//得意
						if (udat_.ChEventFlg(32) && !apdat_.CheckAlreadyEvent(28))
						{
							apdat_.ExecEvent(28, null, null);
						}
						else if (udat_.ChEventFlg(TYPE_TENANT_INFO_CLERKROOM) && !apdat_.CheckAlreadyEvent(29))
						{
							apdat_.ExecEvent(29, null, null);
						}

						base.Push(new SubForm(27));
					}
					else if (tmpMenuId == 22)
					{
						base.Push(new SubForm(30));
					}

					return apdat_.RemoveAllMenuForms();
				}
			}
			else if (type_ == 6)
			{
				int[] tmpMenu = FrameMenu();

				if (tmpMenu != null)
				{
					int tmpMenuId = tmpMenu[0];

					if (tmpMenuId == 23)
					{
						base.Push(new SubForm(TYPE_BUSINESS_PROJECT));
					}
					else if (tmpMenuId == 24)
					{
						// The game form's state and the build mode are set before it becomes the
						// current form.
						apdat_.frmGame_.ChangeState(6);
						TenantData.ChangeTBMode(11);
						formMan_.ChangeCurrentForm(apdat_.frmGame_, false);
					}

					return apdat_.RemoveAllMenuForms();
				}
			}
			else if (type_ == 7)
			{
				// A dialog result of 0 pops this form as well. Any result clears dialog_ and ends
				// the update with false. Without a dialog, any menu choice closes all menu forms.
				if (dialog_ != null)
				{
					if (dialog_.result_ == 0)
					{
						fman.Pop();
					}

					dialog_ = null;

					return false;
				}
				else
				{
					int[] tmpMenu = FrameMenu();

					if (tmpMenu != null)
					{
						return apdat_.RemoveAllMenuForms();
					}
				}
			}
			else if (type_ == 8)
			{
				int[] tmpMenu = FrameMenu();

				if (tmpMenu != null)
				{
					int tmpMenuId = tmpMenu[0];

					// Each id from 25 to 32 maps to one info form. Id 18 repeats the type 5 branch
					// for form 35, including clearing event flag 2.
					if (tmpMenuId == 25)
					{
						base.Push(new SubForm(TYPE_INFO_PYRAMID));
					}
					else if (tmpMenuId == 26)
					{
						base.Push(new SubForm(TYPE_INFO_INCOME));
					}
					else if (tmpMenuId == 27)
					{
						base.Push(new SubForm(TYPE_INFO_COUNTRY));
					}
					else if (tmpMenuId == 28)
					{
						base.Push(new SubForm(TYPE_INFO_CUSTOMER));
					}
					else if (tmpMenuId == 29)
					{
						base.Push(new SubForm(TYPE_INFO_CLERK));
					}
					else if (tmpMenuId == 32)
					{
						base.Push(new SubForm(80));
					}
					else if (tmpMenuId == 30)
					{
						base.Push(new SubForm(TYPE_SPFLOOR_DICTIONARY));
					}
					else if (tmpMenuId == 31)
					{
						base.Push(new SubForm(TYPE_INFO_ALLMAP));
					}
					else if (tmpMenuId == 18)
					{
						if (!apdat_.CheckAlreadyEvent(TYPE_BUSINESS_COUNTRYSELECT3))
						{
							apdat_.ExecEvent(TYPE_BUSINESS_COUNTRYSELECT3, null, null);
						}

						base.Push(new SubForm(35));
						udat_.OffEventFlg(2);
					}

					return apdat_.RemoveAllMenuForms();
				}
			}
			else if (type_ == 9)
			{
				if (dialog_ != null)
				{
					// Result 0 is acted on by dialogId_. TYPE_MUMMY_CHANGE_CLERK opens the site
					// and carries on with the menu below. TYPE_CAPSTONE_LIST makes the title form
					// current. Any other id removes every form. Other results only drop the
					// dialog.
					if (dialog_.result_ == 0)
					{
						if (dialog_.dialogId_ == TYPE_MUMMY_CHANGE_CLERK)
						{
							dialog_ = null;
							Canvas.OpenBrowser(GameDefines.URL_SITE);
						}
						else if (dialog_.dialogId_ == TYPE_CAPSTONE_LIST)
						{
							dialog_ = null;

							return formMan_.ChangeCurrentForm(apdat_.frmTitle_, false);
						}
						else
						{
							return formMan_.RemoveAllForms();
						}
					}

					dialog_ = null;
				}

				int[] tmpMenu = FrameMenu();

				if (tmpMenu != null)
				{
					int tmpMenuId = tmpMenu[0];

					if (tmpMenuId == 33)
					{
						base.Push(new SubForm(13));
					}
					else if (tmpMenuId == 34)
					{
						base.Push(new SubForm(11));
					}
					else if (tmpMenuId == 35)
					{
						base.Push(new SubForm(12));
					}
					else if (tmpMenuId == 36)
					{
						// Trial builds push a talk form in place of the ranking form.
						if (Config.TRIAL_VERSION)
						{
							return base.Push(MakeTalkForm(-1, "ハイスコアは<br>正式版でご利用頂けます!!", String.Empty));
						}
						else
						{
							base.Push(new RankForm());
						}
					}
					else if (tmpMenuId == 37)
					{
						// When GameDefines.B_NeedCallSDKQuit is set, quitting goes through the SDK
						// call and no confirmation dialog is shown; the update returns true.
						if(GameDefines.B_NeedCallSDKQuit)
						{
							TalkingDataGA.DoSDKCallQuit ();
						}
						else
						{
							dialog_ = MakeDialog("ゲームを終了します", BUTTONSTR_HAI_IIE, 1);
							return base.Push(dialog_);
						}

						return true;
					}
					else if (tmpMenuId == 41)
					{
						// Tagging the dialog with TYPE_CAPSTONE_LIST routes a yes answer to the
						// title form branch above instead of removing all forms.
						dialog_ = MakeDialog("ゲームを終了して\nタイトルへ戻ります", BUTTONSTR_HAI_IIE, 1);
						dialog_.dialogId_ = TYPE_CAPSTONE_LIST;
						return base.Push(dialog_);
					}

					return apdat_.RemoveAllMenuForms();
				}
				else if (apdat_.IsPushSoftLabel(13))
				{
					Canvas.OpenBrowser(GameDefines.URL_SITE);
				}
			}
			else if (type_ == 19)
			{
				// A confirmed dialog pops this form with result_ still holding the 1 or 2 set by
				// the choice that opened it. A declined dialog leaves result_ set but keeps the
				// menu running.
				if (dialog_ != null)
				{
					if (dialog_.result_ == 0)
					{
						return base.Pop();
					}

					dialog_ = null;
				}

				int[] tmpMenu = FrameMenu();

				if (tmpMenu != null)
				{
					int tmpMenuId = tmpMenu[0];
					int tmpMenuId2 = tmpMenu[1];

					if (tmpMenuId == 38)
					{
						// Choice 38 sets result_ 0 and pops at once, with no confirmation.
						result_ = 0;

						return base.Pop();
					}
					else if (tmpMenuId == 39)
					{
						result_ = 1;
						dialog_ = MakeDialog("今のセーブデータに\n上書きされます", BUTTONSTR_HAI_IIE, 1);

						return base.Push(dialog_);
					}
					else if (tmpMenuId == 40)
					{
						result_ = 2;
						dialog_ = MakeDialog("今のセーブデータは\n消えてしまいます", BUTTONSTR_HAI_IIE, 1);

						return base.Push(dialog_);
					}
				}
			}
			else if (type_ == 0)
			{
				//説明フォーム
				textLay_.Frame();

				// A press calls Flush while the current text is still running. Once IsEnd reports
				// it finished, the press moves to the next entry of textAry_.
				if (canvas_.CheckKeyPulse(1048576) || Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))
				{
					if (textLay_.IsEnd())
					{
						textIdx_++;

						if (textIdx_ < textAry_.Length)
						{
							textLay_.SetText(textAry_[textIdx_]);
						}
						else
						{
							//次のページ
							if (nextIndex_ == -1)
							{
								// After the last entry, a nextIndex_ of -1 closes the form. Any
								// other value chains to AppData.talks_[nextIndex_], after talkArg_
								// substitution when it is set.
								return fman.Pop();
							}
							else
							{
								String tmpTxt = AppData.talks_[nextIndex_];

								if (talkArg_ != null)
								{
									tmpTxt = StringUtil.Replace(tmpTxt, talkArg_);
								}

								// A talk entry is tab separated: field 1 is the next index, fields
								// 2 onward are the pages, and field 0 is not used. For
								// "a\t5\tP\tQ", nextIndex_ becomes 5 and textAry_ becomes {P, Q}.
								String[] tmpAry = StringUtil.Split(tmpTxt, "\t");

								nextIndex_ = JInteger.ParseInt(tmpAry[1]);
								textAry_ = new String[tmpAry.Length - 2];
								JSystem.Arraycopy(tmpAry, 2, textAry_, 0, tmpAry.Length - 2);
								textIdx_ = 0;
								textLay_.SetText(textAry_[textIdx_]);
							}
						}
					}
					else
					{
						textLay_.Flush();
					}
				}
			}
			else if (type_ == 10)
			{
				//選択肢フォーム
				int eventNo = eventIds_[page_];

				// The jingle for event number 0 or 1 plays when frame_ equals 1. frame_ was
				// already incremented at the top of this call.
				if (frame_ == 1)
				{
					if (eventNo == 0)
					{
						apdat_.PlayJingle(6);
					}
					else if (eventNo == 1)
					{
						apdat_.PlayJingle(8);
					}
				}

				if (canvas_.CheckKeyPulse(1048576) || Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))
				{
					// The first press jumps frame_ to 40. A press at frame 40 or later pops the
					// form, so a form left running until frame 40 closes on a single press.
					if (frame_ < 40)
					{
						frame_ = 40;
					}
					else if (frame_ >= 40)
					{
						base.Pop();
					}
				}
				else if (apdat_.IsPushSoftLabel(3))
				{
					base.Pop();
				}
			}
			else if (type_ == 11)
			{
				//コンフィグ
				frame_ = (frame_ + 1) % 20;

				// frame_ gets a second increment per update here and is kept within 0..19.
				if (canvas_.CheckKeyRepeat(131072))
				{
					select_ = (select_ - 1 + CONFIG_NAMES.Length) % CONFIG_NAMES.Length;
				}

				if (canvas_.CheckKeyRepeat(524288))
				{
					select_ = (select_ + 1) % CONFIG_NAMES.Length;
				}

				// GetTouchValue reads the stored setting, and the next steps turn it into the
				// shown value. A reversed item swaps 0 and 1. The orientation item shows stored -1
				// as 0 and anything else as 1.
				int val = GetTouchValue(CONFIG_VALUES[select_], 0);

				if (CONFIG_VALUE_REVERSE[select_])
				{
					val = (val + 1) % 2;
				}

				//縦画面固定時のみ特別に
				if (select_ == CONFIG_ORIENTATION)
				{
					if (val == -1)
					{
						val = 0;
					}
					else
					{
						val = 1;
					}
				}

				int oldVal = val;

				// The speed item changes only while sysSave_.ints[11] is non-zero. The other items
				// always respond to the two keys.
				if (select_ != CONFIG_SPEED || apdat_.sysSave_.ints[11] != 0)
				{
					if (canvas_.CheckKeyRepeat(65536))
					{
						// Values wrap within CONFIG_VALUE_MAX[select_]. With a maximum of 3,
						// stepping down from 0 gives 2.
						val = (val - 1 + CONFIG_VALUE_MAX[select_]) % CONFIG_VALUE_MAX[select_];
					}

					if (canvas_.CheckKeyRepeat(262144))
					{
						val = (val + 1) % CONFIG_VALUE_MAX[select_];
					}
				}

				// Only a changed value is written back, converted in reverse. Reversed items swap
				// again. On the orientation item, 0 is stored as -1 and 1 stores GetOrientation's
				// result. Example: a reversed item stored as 1 shows as 0; one step up shows 1 and
				// stores 0.
				if (oldVal != val)
				{
					if (CONFIG_VALUE_REVERSE[select_])
					{
						val = (val + 1) % 2;
					}

					//縦画面固定時のみ特別に
					if (select_ == CONFIG_ORIENTATION)
					{
						if (val == 0)
						{
							val = -1;
						}
						else
						{
							val = app_.GetOrientation();
						}
					}

					SetTouchValue(CONFIG_VALUES[select_], val);
				}

				// Leaving saves the system data. A failed save is logged only when Config.PRINT is
				// set, and the form pops either way.
				if (apdat_.IsPushSoftLabel(3, 1048576))
				{
					try
					{
						apdat_.SaveSystem();
					}
					catch (Exception e)
					{
						if (Config.PRINT)
						{
							Log.Info(e);
						}
					}

					return fman.Pop();
				}
			}
			else if (type_ == 12)
			{
				//説明書
				int oldPage = page_;
				// There is one page more than there are manual texts. With 4 texts the pages run
				// from 0 to 4, and page 4 never loads text, so manualTexts_[4] is never read.
				int pagesNum = apdat_.manualTexts_.Length + 1;

				if (canvas_.CheckKeyPulse(1048576) || canvas_.CheckKeyRepeat(262144))
				{
					page_ = (page_ + 1) % pagesNum;
				}

				if (canvas_.CheckKeyRepeat(65536))
				{
					page_ = (page_ - 1 + pagesNum) % pagesNum;
				}

				// Text is replaced only when the page actually changed.
				if (oldPage != page_ && page_ != pagesNum - 1)
				{
					textLay_.SetText(apdat_.manualTexts_[page_]);
					textLay_.Flush();
				}

				if (apdat_.IsPushSoftLabel(3, 1048576))
				{
					return fman.Pop();
				}
			}
			else if (type_ == 13)
			{
				//キャップストーンメニュー選択肢の描画になる。セーブin。
				if (saveState_ == 0)
				{
					// The first update only moves saveState_ to 1, so one update passes before
					// SaveGame runs.
					saveState_ = 1;
				}
				else if (saveState_ == 1)
				{
					try
					{
						apdat_.SaveGame();
						text_ = "ゲームセーブ完了";
					}
					catch (Exception e)
					{
						if (Config.PRINT)
						{
							Log.Info(e);
						}

						// On failure, the shown message includes saveLine_ and the exception, and
						// the exception plus that message is appended to sysSave_.strs[10].
						text_ = "セーブに失敗しました【" + apdat_.saveLine_ + "】" + e;

						//例外の発生の時間と場所と回数とを記録しておく。
						apdat_.sysSave_.strs[10] += e + ":" + text_;

						//1024バイト以上ならば後ろの方だけ残す。
						if (apdat_.sysSave_.strs[10].Length > 1024)
						{
							// Substring keeps the last 1024 characters: a 1100-character log loses
							// its first 76.
							apdat_.sysSave_.strs[10] = apdat_.sysSave_.strs[10].Substring(
										apdat_.sysSave_.strs[10].Length - 1024);
						}

						try
						{
							// Writing the system data is tried once. A failure here is ignored,
							// and the form still moves to state 2.
							apdat_.SaveSystem();
						}
						catch (Exception e2)
						{
						}
					}

					saveState_ = 2;
				}
				else if (saveState_ == 2 && apdat_.IsPushSoftLabel(3, 1048576))
				{
					return fman.Pop();
				}
			}
			else if (type_ == 14)
			{
				//キャップストーンメニューの情報閲覧なる。
				if (canvas_.CheckKeyRepeat(65536))
				{
					// The keys wrap page_ both ways over pagesNum_. The confirm press instead
					// moves forward without wrapping and closes the form once it passes the last
					// page.
					page_ = (page_ - 1 + pagesNum_) % pagesNum_;
				}

				if (canvas_.CheckKeyRepeat(262144))
				{
					page_ = (page_ + 1 + pagesNum_) % pagesNum_;
				}

				if (canvas_.CheckKeyPulse(1048576) || Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))
				{
					page_++;

					if (page_ >= pagesNum_)
					{
						return fman.Pop();
					}
				}

				if (apdat_.IsPushSoftLabel(3))
				{
					return fman.Pop();
				}
			}
			else if (type_ == 15)
			{
				//ダイアログフォーム
				value1_--;

				// value1_ acts as a lifetime in updates: with value1_ = 30, the form pops on the
				// 30th update.
				if (value1_ <= 0)
				{
					return fman.Pop();
				}
			}
			else if (type_ == 16)
			{
				Update_clearPoint();
			}
			else if (type_ == 20)
			{
				//タイトルフォーム
				int ITEM_NUM = 3;

				// Pulses of keys 2, 8, 128 or 512 end the update with false before any other input
				// is read.
				if (canvas_.CheckKeyPulse(2) || canvas_.CheckKeyPulse(8) || canvas_.CheckKeyPulse(128) || canvas_.CheckKeyPulse(512))
				{
					return false;
				}

				if (canvas_.CheckKeyPulse(131072))
				{
					select_ = (select_ - 1 + ITEM_NUM) % ITEM_NUM;
				}

				if (canvas_.CheckKeyPulse(524288))
				{
					select_ = (select_ + 1) % ITEM_NUM;
				}

				if (value1_ > 0)
				{
					value1_--;
				}

				if (select_ == 1)
				{
					// On row 1, the keys cycle udat_.userNameId_ over UserData.USER_NAME, and the
					// value is mirrored into userNameIdCopy_. Each change sets value1_ to 3, which
					// then counts down by one per update.
					int NAME_NUM = UserData.USER_NAME.Length;

					if (canvas_.CheckKeyRepeat(65536))
					{
						udat_.userNameId_ = (udat_.userNameId_ - 1 + NAME_NUM) % NAME_NUM;
					}

					if (canvas_.CheckKeyRepeat(262144))
					{
						udat_.userNameId_ = (udat_.userNameId_ + 1 + NAME_NUM) % NAME_NUM;
					}

					udat_.userNameIdCopy_ = udat_.userNameId_;

					if (canvas_.CheckKeyRepeat(65536) || canvas_.CheckKeyRepeat(262144))
					{
						value1_ = 3;
					}
				}

				if (canvas_.CheckKeyPulse(1048576))
				{
					//セーブ場所の決定ボタン
					String currentStringName = null;

					// Rows 0 and 2 both check newGameName_ for banned words first. A hit pushes
					// the warning and goes no further.
					if (select_ == 0)
					{
						//追加要素 キャップストーンの名前の文字制限
						StreamingData err = StreamingData.GetInstance();
						//禁止文字があるかのチェック
						if (err.CheckIfHaveBanWord(apdat_.frmTitle_.newGameName_))
						{
							//禁止ワードがあったときの警告ダイアログ。
							Push("不可使用禁用词，请重试");

						}
						else
						{
							// Row 0 only sets the caption name. Row 2 starts the new game.
							apdat_.frmTitle_.SetName(TitleForm.CAPTION1, apdat_.frmTitle_.newGameName_, 14);

						}
					}
					else if (select_ == 2)
					{
						//禁止ワードかどうかのさっきしを受ける。
						StreamingData err = StreamingData.GetInstance();
						if (err.CheckIfHaveBanWord(apdat_.frmTitle_.newGameName_))
						{
							//禁止ワードがあったときの警告ダイアログ。
							Push("不可使用禁用词，请重试");

						}
						else
						{
							try
							{
								//キャップストーン新規開始
								apdat_.NewGame(apdat_.frmTitle_.GetSelectSave(), apdat_.frmTitle_.newGameName_);

								//遷移
								formMan_.ChangeCurrentForm(apdat_.frmGame_, false);
							}
							catch (Exception e)
							{
								// On a failed start, save_ is dropped and a dialog is pushed while
								// the title form stays current.
								apdat_.save_ = null;

								if (Config.PRINT)
								{
									Log.Info(e);
								}

								apdat_.save_ = null;
								base.Push(MakeDialog("ゲーム開始に失敗しました"));
							}

						}
					}
				}
				else if (apdat_.IsPushSoftLabel(3))
				{
					// Soft label 3 pops with result_ set to -1.
					result_ = -1;

					return base.Pop();
				}
			}
			else if (type_ == 21)
			{
				//伝説の取引台帳
				formMan_.DrawAllForms();
				// The list redraws all forms on every update, but keys are read only once frame_
				// has reached ITEM_NUM, 3. ITEM_NUM is also the page count.
				int ITEM_NUM = 3;

				if (frame_ >= ITEM_NUM)
				{
					int oldPage = page_;
					// Each page of buildList_ is a Vector of JInteger indexes laid out in two
					// columns. Even select_ values are the left column, odd ones the right, and
					// select_ / 2 is the row.
					int len = ((java.util.Vector<object>)buildList_[page_]).Size();

					// The keys 131072 and 524288 step by 2, keeping the same column while wrapping
					// over len.
					if (canvas_.CheckKeyRepeat(131072))
					{
						select_ = (select_ - 2 + len) % len;
					}

					if (canvas_.CheckKeyRepeat(524288))
					{
						select_ = (select_ + 2) % len;
					}

					if (canvas_.CheckKeyRepeat(65536))
					{
						// In the left column, key 65536 goes to the previous page; in the right
						// column it moves to the left entry. Key 262144 mirrors this.
						if (select_ % 2 == 1)
						{
							select_ = select_ - 1;
						}
						else
						{
							page_ = (page_ + -1 + ITEM_NUM) % ITEM_NUM;
						}
					}

					if (canvas_.CheckKeyRepeat(262144))
					{
						if (select_ % 2 == 0)
						{
							select_ = select_ + 1;
						}
						else
						{
							page_ = (page_ + 1 + ITEM_NUM) % ITEM_NUM;
						}
					}

					// A page change resets scrolling. Arriving by key 65536 selects index 1;
					// otherwise index 0 is selected.
					if (oldPage != page_)
					{
						scrollValue_ = 0;
						select_ = 0;

						if (canvas_.CheckKeyRepeat(65536))
						{
							select_ = 1;
						}
					}

					int lcNum = 3;

					// These two checks keep the selected row inside a 3-row window. Example:
					// select_ 7 is row 3, and with scrollValue_ 0 the test 0 + 3 <= 3 holds, so
					// scrollValue_ becomes 1.
					if (scrollValue_ > select_ / 2)
					{
						scrollValue_ = select_ / 2;
					}

					if (scrollValue_ + lcNum <= select_ / 2)
					{
						scrollValue_ = (select_ / 2) - lcNum + 1;
					}

					// -99 marks a select_ past the end of the page, such as a right column beyond
					// an odd last entry. Confirm and soft label 21 do nothing for it.
					int index = -99;

					if (select_ < ((java.util.Vector<object>)buildList_[page_]).Size())
					{
						index = ((JInteger)((java.util.Vector<object>)buildList_[page_]).ElementAt(select_)).IntValue();
					}

					if (canvas_.CheckKeyPulse(1048576) && index != -99)
					{
						if (select_ < ((java.util.Vector<object>)buildList_[page_]).Size())
						{
							int needExp = 0;

							// Negative indexes are the special entries -1, -2 and -3. Only -2 has
							// a cost, TYPE_CAMEL_GET, which is compared with save_.lngs[0].
							if (index == -1)
							{
								needExp = 0;
							}
							else if (index == -2)
							{
								needExp = TYPE_CAMEL_GET;
							}
							else if (index == -3)
							{
								needExp = 0;
							}

							// When the cost exceeds save_.lngs[0], event 11 runs and the update
							// returns false, leaving the list open.
							if (needExp > 0 && needExp > apdat_.save_.lngs[0])
							{
								apdat_.ExecEvent(11, null, null);

								return false;
							}

							if (index == -1)
							{
								//通常のサイズ変更や閉店セール用店舗配置
								TenantData.ChangeTBMode(5);
								apdat_.frmGame_.ChangeState(1);
								formMan_.ChangeCurrentForm(apdat_.frmGame_, false);
								apdat_.frmGame_.SetSoftLabel(AppData.softLabels_[0], AppData.softLabels_[GameForm.softLabels_[1][1]], null, null);
							}
							else if (index == -2)
							{
								//通りすがり用店舗配置
								TenantData.ChangeTBMode(9);
								apdat_.frmGame_.ChangeState(1);
								formMan_.ChangeCurrentForm(apdat_.frmGame_, false);
							}
							else if (index == -3)
							{
								//ドア配置
								apdat_.frmGame_.ChangeState(7);
								TenantData.ChangeTBMode(12);
								formMan_.ChangeCurrentForm(apdat_.frmGame_, false);

								if (!apdat_.CheckAlreadyEvent(TYPE_BUSINESS_TRADE_ITEMADD))
								{
									apdat_.ExecEvent(TYPE_BUSINESS_TRADE_ITEMADD, null, null);
								}
							}
							else
							{
								// Other indexes pick a tenant whose flag bits choose the build
								// mode. The bits are tested in order and the first match wins. Bit
								// 131072 opens a list form, and bit 262144 with no sets shows
								// event 20 instead of building.
								TenantData tmpTenant = apdat_.tenantData_[index];

								if (BitUtil.Check(tmpTenant.flag_, 2))
								{
									//人間
									TenantData.ChangeTBMode(1);
								}
								else if (BitUtil.Check(tmpTenant.flag_, TYPE_TENANT_INFO_CLERKROOM))
								{
									//スタンプ台
									TenantData.ChangeTBMode(3);
								}
								else if (BitUtil.Check(tmpTenant.flag_, 131072))
								{
									//ストア
									SubForm tmpSubForm = new SubForm(TYPE_CAPSTONE_LIST);

									return base.Push(tmpSubForm);
								}
								else if (BitUtil.Check(tmpTenant.flag_, 262144) && tmpTenant.GetSetNum() == 0)
								{
									//お店だがアイテムがない！
									apdat_.ExecEvent(20, tmpTenant.name_, null);

									return false;
								}
								else
								{
									TenantData.ChangeTBMode(0);
								}

								// The tenant becomes the build target with inversion 0. The game
								// form goes to state 1 and becomes current before
								// SetBuildTenantRect receives the tenant.
								TenantData.tenantBuildId = tmpTenant.id_;
								TenantData.tenantBuildInversion = 0;

								apdat_.frmGame_.ChangeState(1);

								formMan_.ChangeCurrentForm(apdat_.frmGame_, false);

								tmpTenant.new_ = false;

								apdat_.frmGame_.SetBuildTenantRect(tmpTenant);

								if (tmpTenant.storeType_ == 5)
								{
									if (!apdat_.CheckAlreadyEvent(137))
									{
										apdat_.ExecEvent(137, null, null);
									}
								}
								else if (BitUtil.Check(tmpTenant.flag_, TYPE_TENANT_INFO_CLERKROOM))
								{
									if (!apdat_.CheckAlreadyEvent(138))
									{
										apdat_.ExecEvent(138, null, null);
										base.Push(MakeTalkForm(-1, LT("不思議な扉を設置します!!<br>置き始めたい場所をタッチで決めると、そのままドラッグで伸ばせます。"), String.Empty));
									}
								}
							}

							// Every placement path that reaches this point centres the camera
							// cursor.
							Camera.PlaceCursorToCenter();
						}
					}
					else if (apdat_.IsPushSoftLabel(3))
					{
						base.Pop();
					}
					else if (apdat_.IsPushSoftLabel(21) && index >= 0)
					{
						//お店情報。

						TenantData tmpTenant = apdat_.tenantData_[index];
						// Soft label 21 opens tenant info only for a real tenant. The special
						// negative entries and -99 are excluded by index >= 0.
						SubForm tmpSubForm = new SubForm(TYPE_TENANT_INFO);
						tmpSubForm.isTenantConfirm_ = true;
						tmpSubForm.tenantData_ = tmpTenant;
						base.Push(tmpSubForm);
					}
				}
			}
			else if (type_ == 22)
			{
				//配置物リスト。
				frame_ = (frame_ + 1) % int.MaxValue;

				if (canvas_.CheckKeyRepeat(262144))
				{
					// With two choices, 1 - select_ toggles between 0 and 1, so either key simply
					// flips the choice.
					select_ = 1 - select_;
				}
				else if (canvas_.CheckKeyRepeat(65536))
				{
					select_ = 1 - select_;
				}
				else if (canvas_.CheckKeyPulse(1048576) || Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))
				{
					// When the form pops, result_ holds 0 or 1 after a confirm and -1 after a
					// cancel.
					result_ = select_;
					//契約する？
					base.Pop();
				}
				else if (apdat_.IsPushSoftLabel(3))
				{
					result_ = -1;
					//キャンセル。
					base.Pop();
				}
			}
			else if (type_ == 23)
			{
				//配置物リストの決定ボタンを押したときの動作。
				if (canvas_.CheckKeyRepeat(262144))
				{
					select_ = 1 - select_;
				}
				else if (canvas_.CheckKeyRepeat(65536))
				{
					select_ = 1 - select_;
				}
				else if (canvas_.CheckKeyPulse(1048576) || Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))
				{
					if (select_ == 0)
					{
						//しょうち。
						int[] capStone = (int[])((java.util.Vector<object>)udat_.capStoneList_).ElementAt(value1_);
						// Each capStoneList_ entry is an int array. Element [1] selects the outer
						// MAPCHIP_SPOS array and [0] the inner one; [2] scales the horizontal
						// effect offset.
						int[] clientPos = Map.MAPCHIP_SPOS[capStone[1]][capStone[0]];
						// Effect 8 is placed R_W / 2 + (R_W * capStone[2]) / 2 to the right of the
						// chip position and TR_H / 2 + TR_H below it. With R_W 32 and capStone[2]
						// 1, the x offset is 16 + 16 = 32. The position is read before the entry
						// at value1_ is removed.
						apdat_.AddEffectAnime(8, clientPos[0] + (Camera.R_W / 2 + (Camera.R_W * capStone[2]) / 2), clientPos[1] + (Camera.TR_H / 2 + Camera.TR_H), 0, 0);
						((java.util.Vector<object>)udat_.capStoneList_).RemoveElementAt(value1_);
						// After removal, Update_outTriangle and a full redraw run and SE 15 plays.
						// Choice 1 only pops.
						Tenant.Update_outTriangle();
						apdat_.frmGame_.SetAllDraw();
						apdat_.PlaySe(15);
					}

					base.Pop();
				}
				else if (apdat_.IsPushSoftLabel(3))
				{
					base.Pop();
				}
			}
			else if (type_ == 24)
			{
				//enjoyメニュー内の配置物削除を押したときの動作。
				textLay_.Frame();

				if (canvas_.CheckKeyRepeat(65536))
				{
					// The choice toggles between 0 and 1, but confirm and cancel both just pop.
					select_ = (select_ - 1 + 2) % 2;
				}

				if (canvas_.CheckKeyRepeat(262144))
				{
					select_ = (select_ + 1) % 2;
				}

				if (canvas_.CheckKeyPulse(1048576) || Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))
				{
					base.Pop();
				}
				else if (apdat_.IsPushSoftLabel(3))
				{
					base.Pop();
				}
			}
			else if (type_ == 25 || type_ == 26)
			{
				//アンケイの情報を見る。
				if (type_ == 25 && isFromMainWindow_ && udat_.ChEventFlg2(16))
				{
					int[] tmpSoftLabels = softLabels_[type_];

					// From the main window with flag 16 in the second set, a left label still
					// equal to softLabels_[22] is swapped for the TYPE_BUSINESS_TRADE_ITEM label.
					// Comparing against the current label makes the swap happen only once.
					if (leftSoftLabel_ == AppData.softLabels_[22])
					{
						base.SetSoftLabel(AppData.softLabels_[TYPE_BUSINESS_TRADE_ITEM], AppData.softLabels_[tmpSoftLabels[1]], null, null);
					}
				}

				int pageNumber = 2;

				//クラークインデックスで番外編コンテンツを表示するアンケイがおかしくなる場合があるため追加。
				if (page_ >= pageNumber)
				{
					// page_ is clamped into 0..1 before use.
					page_ = pageNumber - 1;
				}

				if (canvas_.CheckKeyRepeat(131072))
				{
					page_ = (page_ - 1 + pageNumber) % pageNumber;
				}

				if (canvas_.CheckKeyRepeat(524288))
				{
					page_ = (page_ + 1) % pageNumber;
				}

				int lcNum = 1;

				// With a one-row window, scrollValue_ simply follows page_.
				if (scrollValue_ > page_)
				{
					scrollValue_ = page_;
				}

				if (scrollValue_ + lcNum <= page_)
				{
					scrollValue_ = page_ - lcNum + 1;
				}

				if (canvas_.CheckKeyPulse(1048576) || Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))
				{
					// Confirm pops type 26. On type 25, it opens form 31 for the same clerk only
					// while flag TYPE_TENANT_INFO_CLERKROOM is set.
					if (type_ == 26)
					{
						base.Pop();
					}
					else if (type_ == 25 && udat_.ChEventFlg(TYPE_TENANT_INFO_CLERKROOM))
					{
						if (!apdat_.CheckAlreadyEvent(161))
						{
							apdat_.ExecEvent(161, null, null);
						}

						SubForm tmpSubForm = new SubForm(31);
						tmpSubForm.clerkData_ = clerkData_;
						base.Push(tmpSubForm);
					}
				}
				else if (apdat_.IsPushSoftLabel(3))
				{
					base.Pop();
				}
				else if (apdat_.IsPushSoftLabel(22))
				{
					//部屋に移動
					Human tmpHuman = null;
					int n = 0;

					// Scans humans_ for the first entry with objType_ 0 whose clerk id equals
					// clerkData_.id_. A match gives the camera that human and makes the game form
					// current. No match shows event 167 with the clerk name.
					for (; n < ((java.util.Vector<object>)udat_.humans_).Size(); n++)
					{
						Human human = (Human)((java.util.Vector<object>)udat_.humans_).ElementAt(n);

						if (human.objType_ != 0)
						{
							continue;
						}

						ClerkData data = human.GetClerkData();

						if (data.id_ == clerkData_.id_)
						{
							tmpHuman = human;

							break;
						}
					}

					if (tmpHuman != null)
					{
						apdat_.camera.subHuman_ = tmpHuman;
						apdat_.camera.lastHuman_ = tmpHuman;
						apdat_.camera.ChangeState(1);
						formMan_.ChangeCurrentForm(apdat_.frmGame_, false);
					}
					else
					{
						apdat_.ExecEvent(167, clerkData_.name_, null);
					}
				}
				else if (apdat_.IsPushSoftLabel(TYPE_BUSINESS_TRADE_ITEM))
				{
					SubForm tmpSubForm = new SubForm(33);
					tmpSubForm.clerkData_ = clerkData_;
					base.Push(tmpSubForm);
				}
			}
			else if (type_ == 27)
			{
				//従業員の振り分けをプレイヤーが行うためのフォーム。
				int tmpIndex, i, j, allPolicyId;
				java.util.Vector tmpAry;
				ClerkData tmpClerk;

				// subForm_ is set only when form 28 is pushed below. On the next update here it is
				// cleared and ary3 is rebuilt from the clerks' current policies.
				if (subForm_ != null)
				{
					subForm_ = null;

					ary3 = new java.util.Vector();

					// ary3 gets one Vector per policy in ary2. Each holds every clerk from ary1
					// whose policy_ matches, skipping -1 ids.
					for (i = 0; i < ary2.Size(); i++)
					{
						tmpIndex = ((JInteger)ary2.ElementAt(i)).IntValue();
						tmpAry = new java.util.Vector();

						for (j = 0; j < ary1.Size(); j++)
						{
							allPolicyId = ((JInteger)ary1.ElementAt(j)).IntValue();

							if (allPolicyId == -1)
							{
								continue;
							}

							tmpClerk = apdat_.clerkData_[allPolicyId];

							if (tmpClerk.policy_ == tmpIndex)
							{
								tmpAry.AddElement(tmpClerk);
							}
						}

						ary3.AddElement(tmpAry);
					}
				}

				// Pages 0 and 1 list ary1. Page 2 lists ary2 and uses a 6-row window instead of 5.
				int len = ary1.Size();

				if (page_ == 2)
				{
					len = ary2.Size();
				}

				if (canvas_.CheckKeyRepeat(131072))
				{
					select_ = (select_ - 1 + len) % len;
				}

				if (canvas_.CheckKeyRepeat(524288))
				{
					select_ = (select_ + 1) % len;
				}

				int lcNum = 0;

				if (page_ == 0 || page_ == 1)
				{
					lcNum = 5;
				}
				else if (page_ == 2)
				{
					lcNum = 6;
				}

				if (scrollValue_ > select_)
				{
					scrollValue_ = select_;
				}

				if (scrollValue_ + lcNum <= select_)
				{
					scrollValue_ = select_ - lcNum + 1;
				}

				// value2_ counts down each update and is cut to 0 by any move with keys 131072 or
				// 524288.
				if (value2_ > 0)
				{
					//カウントダウン
					value2_--;
				}

				if (canvas_.CheckKeyRepeat(131072) || canvas_.CheckKeyRepeat(524288))
				{
					value2_ = 0;
				}

				if (type_ == 27)
				{
					if (canvas_.CheckKeyRepeat(65536) || canvas_.CheckKeyRepeat(262144))
					{
						if (page_ == 0 || page_ == 1)
						{
							// On pages 0 and 1, the horizontal keys step the clerk's policy
							// through the order of ary2. Example: with ary2 = [3, 5, 7] and policy
							// 7, the index is 2, and a step forward wraps to 0, giving policy 3. A
							// policy not found in ary2 counts as index 0.
							int allPolicyId2 = ((JInteger)ary1.ElementAt(select_)).IntValue();

							if (allPolicyId2 != -1)
							{
								ClerkData data = apdat_.clerkData_[allPolicyId2];
								int oldPolicy = data.policy_;
								int oldIndex = 0;

								for (j = 0; j < ary2.Size(); j++)
								{
									int policyIndex = ((JInteger)ary2.ElementAt(j)).IntValue();

									if (oldPolicy == policyIndex)
									{
										oldIndex = j;

										break;
									}
								}

								int POLICY_NUM = ary2.Size();

								if (canvas_.CheckKeyRepeat(65536))
								{
									oldIndex = (oldIndex - 1 + POLICY_NUM) % POLICY_NUM;
								}

								if (canvas_.CheckKeyRepeat(262144))
								{
									oldIndex = (oldIndex + 1) % POLICY_NUM;
								}

								data.policy_ = ((JInteger)ary2.ElementAt(oldIndex)).IntValue();

								value1_ = 1;

								// ary3 is rebuilt here in the same way as after form 28, so the
								// grouped page reflects the change at once.
								ary3 = new java.util.Vector();

								for (j = 0; j < ary2.Size(); j++)
								{
									int policyIndex = ((JInteger)ary2.ElementAt(j)).IntValue();
									tmpAry = new java.util.Vector();

									for (int k = 0; k < ary1.Size(); k++)
									{
										tmpClerk = null;
										tmpIndex = ((JInteger)ary1.ElementAt(k)).IntValue();

										if (tmpIndex != -1)
										{
											tmpClerk = apdat_.clerkData_[tmpIndex];
										}

										if (tmpClerk != null && tmpClerk.policy_ == policyIndex)
										{
											tmpAry.AddElement(tmpClerk);
										}
									}

									ary3.AddElement(tmpAry);
								}

								// value2_ restarts at 30 when the new policy maps to a skill whose
								// bit 1 << skillId is set in goodSkill_. Otherwise it is cleared.
								int skillId = ClerkData.GetSkillIdFromPolicy(data.policy_);

								if (skillId != -1 && BitUtil.Check(data.goodSkill_, 1 << skillId))
								{
									value2_ = 30;
								}
								else
								{
									value2_ = 0;
								}
							}
						}
					}
				}

				if (canvas_.CheckKeyPulse(1048576) || Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))
				{
					if (type_ == 27)
					{
						if (page_ == 0 || page_ == 1)
						{
							ClerkData tmpClerk2 = null;
							// Confirm on a clerk row opens form 25 for that clerk. A -1 row opens
							// form 28 and keeps it in subForm_ for the rebuild above.
							int allPolicyId2 = ((JInteger)ary1.ElementAt(select_)).IntValue();

							if (allPolicyId2 != -1)
							{
								tmpClerk2 = apdat_.clerkData_[allPolicyId2];
							}

							if (tmpClerk2 != null)
							{
								SubForm tmpSubForm = new SubForm(25);
								tmpSubForm.clerkData_ = tmpClerk2;
								base.Push(tmpSubForm);
							}
							else
							{
								subForm_ = new SubForm(28);

								return base.Push(subForm_);
							}
						}
					}
				}
				else if (apdat_.IsPushSoftLabel(3))
				{
					// Cancel calls ReleaseClerkNew and clears event flags 1024 and 512 before
					// popping.
					udat_.ReleaseClerkNew();
					udat_.OffEventFlg(1024);
					udat_.OffEventFlg(512);
					base.Pop();
				}
				else if (apdat_.IsPushSoftLabel(18))
				{
					//クラスター表示
					page_ = (page_ + 1) % 3;
					// Soft label 18 cycles page_ through 0, 1 and 2 and refits select_ and
					// scrollValue_ to the new list. Example: len 4 with 6 rows gives scrollValue_
					// 4 - 6 = -2, which is then raised to 0.
					len = ary1.Size();
					lcNum = 5;

					if (page_ == 2)
					{
						len = ary2.Size();
						lcNum = 6;
					}

					if (select_ >= len)
					{
						select_ = 0;
					}

					if (scrollValue_ + lcNum >= len)
					{
						scrollValue_ = len - lcNum;
					}

					if (scrollValue_ < 0)
					{
						scrollValue_ = 0;
					}

					if (scrollValue_ > select_)
					{
						scrollValue_ = select_;
					}

					if (scrollValue_ + lcNum <= select_)
					{
						scrollValue_ = select_ - lcNum + 1;
					}
				}
			}
			else if (type_ == 28)
			{
				//アンケイ振り分けプレイヤー確認ページ
				int len = ary1.Size();

				// Types 28 and 30 to 33 and 38 share this list pattern. select_ wraps over len,
				// and scrollValue_ is pulled so that select_ stays inside a 5-row window.
				if (canvas_.CheckKeyRepeat(131072))
				{
					select_ = (select_ - 1 + len) % len;
				}

				if (canvas_.CheckKeyRepeat(524288))
				{
					select_ = (select_ + 1) % len;
				}

				if (canvas_.CheckKeyRepeat(131072) || canvas_.CheckKeyRepeat(524288))
				{
					value1_ = 1;
				}

				int lcNum = 5;

				if (scrollValue_ > select_)
				{
					scrollValue_ = select_;
				}

				if (scrollValue_ + lcNum <= select_)
				{
					scrollValue_ = select_ - lcNum + 1;
				}

				if (canvas_.CheckKeyPulse(1048576) || Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))
				{
					// Confirm takes the chosen policy id from ary1. It gathers every clerk whose
					// state_ is 2 and shuffles them by swapping each position with one picked by
					// GameUtil.Random before calling SetPolicyAllClerk.
					int id = ((JInteger)ary1.ElementAt(select_)).IntValue();
					java.util.Vector list = new java.util.Vector();
					int n = 0;

					for (; n < apdat_.clerkData_.Length; n++)
					{
						ClerkData data = apdat_.clerkData_[n];

						if (data.state_ == 2)
						{
							list.AddElement(data);
						}
					}

					int lcNum2 = 0;

					for (; lcNum2 < list.Size(); lcNum2++)
					{
						ClerkData data = (ClerkData)list.ElementAt(lcNum2);
						int index = GameUtil.Random(list.Size());

						if (index == lcNum2)
						{
							continue;
						}

						//入替
						list.SetElementAt(list.ElementAt(index), lcNum2);
						list.SetElementAt(data, index);
					}

					SubForm2.SetPolicyAllClerk(id, list, ary1);

					// Id -1 uses its own label. Other ids take POLICYALL_NAME[id], and the result
					// is passed to event 146.
					String policyName = String.Empty;

					if (id == -1)
					{
						policyName = LT("全員得意");
					}
					else
					{
						policyName = LT(ClerkData.POLICYALL_NAME[id]);
					}

					//%sになりました。
					apdat_.ExecEvent(146, policyName, null);

					// Form 29 is pushed and then Pop is called, in that order.
					base.Push(new SubForm(29));
					base.Pop();
				}
				else if (apdat_.IsPushSoftLabel(3))
				{
					base.Pop();
				}
			}
			else if (type_ == 29)
			{
				//アンケイ振り分けプレイヤー確認、得意全部つけた後。
				int lcNum = 5;
				// pivot counts the possible scroll starts for a 5-row window. With 8 entries it is
				// 4, and scrollValue_ wraps over 0..3. With 5 entries it is 1, so scrollValue_
				// stays 0. With 4 or fewer, it is 0 and the keys are skipped.
				int pivot = AppData.ClampMin(ary1.Size() - lcNum + 1, 0);

				if (pivot > 0)
				{
					if (canvas_.CheckKeyRepeat(131072))
					{
						scrollValue_ = (scrollValue_ - 1 + pivot) % pivot;
					}

					if (canvas_.CheckKeyRepeat(524288))
					{
						scrollValue_ = (scrollValue_ + 1) % pivot;
					}
				}

				if (canvas_.CheckKeyPulse(1048576) || Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))
				{
					return base.Pop();
				}
				else if (apdat_.IsPushSoftLabel(3))
				{
					base.Pop();
				}
			}
			else if (type_ == 30)
			{
				// Confirm has no effect here. Cancel calls ReleaseClerkNew before popping.
				int len = ary1.Size();

				if (canvas_.CheckKeyRepeat(131072))
				{
					select_ = (select_ - 1 + len) % len;
				}

				if (canvas_.CheckKeyRepeat(524288))
				{
					select_ = (select_ + 1) % len;
				}

				int lcNum = 5;

				if (scrollValue_ > select_)
				{
					scrollValue_ = select_;
				}

				if (scrollValue_ + lcNum <= select_)
				{
					scrollValue_ = select_ - lcNum + 1;
				}

				if (canvas_.CheckKeyPulse(1048576) || Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))
				{
				}
				else if (apdat_.IsPushSoftLabel(3))
				{
					udat_.ReleaseClerkNew();
					base.Pop();
				}
			}
			else if (type_ == 31)
			{
				//部屋のアイテムで物売る人を決めます
				int len = ary1.Size();

				if (canvas_.CheckKeyRepeat(131072))
				{
					select_ = (select_ - 1 + len) % len;
				}

				if (canvas_.CheckKeyRepeat(524288))
				{
					select_ = (select_ + 1) % len;
				}

				int lcNum = 5;

				if (scrollValue_ > select_)
				{
					scrollValue_ = select_;
				}

				if (scrollValue_ + lcNum <= select_)
				{
					scrollValue_ = select_ - lcNum + 1;
				}

				// The horizontal keys toggle page_ between 0 and 1.
				if (canvas_.CheckKeyRepeat(65536))
				{
					page_ = (page_ - 1 + 2) % 2;
				}

				if (canvas_.CheckKeyRepeat(262144))
				{
					page_ = (page_ + 1) % 2;
				}

				if (canvas_.CheckKeyPulse(1048576) || Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))
				{
					//ここが決まる代理店さん。
					ItemData data = (ItemData)ary1.ElementAt(select_);
					ClerkData clerk = clerkData_;

					// The clerk's base parameter 2 must reach NEED_KNOWLEDGE for the item's
					// needLv_. Otherwise event 10 runs and returning false leaves the form open.
					if (clerk.GetBaseParam(2) < ItemData.NEED_KNOWLEDGE[data.needLv_])
					{
						apdat_.ExecEvent(10, null, null);

						return false;
					}

					// The craft is set only when it differs. The SubForm returned by the event is
					// given humanCharaType_ 1 and the clerk id.
					if (clerk.craft_[0] != data.id_)
					{
						clerk.SetCraft(data);
						//ちぇんじ
						SubForm tmpSubForm = apdat_.ExecEvent(TYPE_GET_OBJ_FROM_STAMP, data.name_, null);
						//人間キャラがいるならばイベント終了時に代理店ｱﾆﾒ読み込み
						tmpSubForm.humanCharaType_ = 1;
						tmpSubForm.humanCharaIndex_ = clerk.id_;
					}

					// Both confirm and cancel call ReleaseItemDataNew before popping.
					udat_.ReleaseItemDataNew();
					base.Pop();
				}
				else if (apdat_.IsPushSoftLabel(3))
				{
					udat_.ReleaseItemDataNew();
					base.Pop();
				}
			}
			else if (type_ == 32)
			{
				int len = ary1.Size();

				if (canvas_.CheckKeyRepeat(131072))
				{
					select_ = (select_ - 1 + len) % len;
				}

				if (canvas_.CheckKeyRepeat(524288))
				{
					select_ = (select_ + 1) % len;
				}

				int lcNum = 5;

				if (scrollValue_ > select_)
				{
					scrollValue_ = select_;
				}

				if (scrollValue_ + lcNum <= select_)
				{
					scrollValue_ = select_ - lcNum + 1;
				}

				if (canvas_.CheckKeyRepeat(65536))
				{
					// page_ cycles over four pages.
					page_ = (page_ - 1 + 4) % 4;
				}

				if (canvas_.CheckKeyRepeat(262144))
				{
					page_ = (page_ + 1) % 4;
				}

				if (canvas_.CheckKeyPulse(1048576) || Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))
				{
					ClerkData data = (ClerkData)ary1.ElementAt(select_);

					SubForm tmpSubForm = new SubForm(33);
					tmpSubForm.clerkData_ = data;
					base.Push(tmpSubForm);
				}
				else if (apdat_.IsPushSoftLabel(3))
				{
					//アンケイスキルトレーナーで特訓様の確認部分をキャンセルしたらただ戻るだけ。
					base.Pop();
				}
			}
			else if (type_ == 33)
			{
				//特訓のクラークセレクト
				int len = ary1.Size();

				if (canvas_.CheckKeyRepeat(131072))
				{
					select_ = (select_ - 1 + len) % len;
				}

				if (canvas_.CheckKeyRepeat(524288))
				{
					select_ = (select_ + 1) % len;
				}

				int lcNum = 5;

				if (scrollValue_ > select_)
				{
					scrollValue_ = select_;
				}

				if (scrollValue_ + lcNum <= select_)
				{
					scrollValue_ = select_ - lcNum + 1;
				}

				if (canvas_.CheckKeyPulse(1048576) || Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))
				{
					//クラークは決定。
					int clerkIndex = ((JInteger)ary1.ElementAt(select_)).IntValue();
					//ハートポイント不足表示。
					if (!udat_.ChPayHeartPoint(20))
					{
						// Coaching costs 20 heart points. ChPayHeartPoint is checked before
						// SubHeartPoint takes them, and too few points show event 12 and keep this
						// form. The index read from ary1 goes to form 34 as value1_.
						apdat_.ExecEvent(12, null, null);

						return false;
					}

					udat_.SubHeartPoint(20);

					SubForm tmpSubForm = new SubForm(34);
					tmpSubForm.clerkData_ = clerkData_;
					tmpSubForm.value1_ = clerkIndex;
					base.Push(tmpSubForm);
				}
				else if (apdat_.IsPushSoftLabel(3))
				{
					base.Pop();
				}
				else if (apdat_.IsPushSoftLabel(18))
				{
					// Soft label 18 flips value1_ between 0 and 1.
					value1_ = 1 - value1_;
				}
			}
			else if (type_ == 34)
			{
				// There are three pages. Page 0 waits COACH_ANIME_ALL[0] frames, page 1 applies
				// skill level ups frame by frame, and page 2 shows parameter gains and commits
				// them. The switch to page 1 returns false, so page 1 starts at frame 0 on the
				// next update.
				UpdateEffect();

				int num = COACH_ANIME_ALL[page_];

				if (page_ == 0 && frame_ >= num)
				{
					page_ = 1;
					frame_ = 0;

					return false;
				}

				//スキル振り分け処理。
				if (page_ == 1)
				{
					// Each update applies the range frame_ to frame_ + 1. A skip applies frame_ to
					// num in one call and sets frame_ to num, so no frame's step runs twice.
					ChCoachSkillLvUp(frame_, frame_ + 1);
				}

				//アニメーション中のSE。
				if (page_ == 1 && frame_ == COACH_ANIME_SKILLUP[0] || page_ == 2 && frame_ == COACH_ANIME_BPUP[0])
				{
					apdat_.PlaySe(19);
				}

				if (canvas_.CheckKeyPulse(1048576) || Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))
				{
					if (page_ == 1)
					{
						//アニメ飛ばしたい。
						if (frame_ < num)
						{
							ChCoachSkillLvUp(frame_, num);
							frame_ = num;
						}
						else
						{
							page_ = 2;
							frame_ = 0;
						}
					}
					else if (page_ == 2)
					{
						// On page 2, presses first jump to COACH_ANIME_BPUP[2] - 5, then to
						// COACH_ANIME_BPUP[3], and only the third press commits.
						if (frame_ < COACH_ANIME_BPUP[2] - 5)
						{
							frame_ = COACH_ANIME_BPUP[2] - 5;
						}
						else if (frame_ < COACH_ANIME_BPUP[3])
						{
							frame_ = COACH_ANIME_BPUP[3];
						}
						else
						{
							// The commit uses value1_ as the skill id and adds ary1[0][0][3] to
							// that skill. Each base parameter i gains ary2[0][i][3]. The condition
							// drops by 20 through ClampMin with 0 (15 becomes 0), condition_week_
							// resets, and coachNum_ grows by one.
							int skillId = value1_;
							ClerkData clerk = clerkData_;
							int[][] skillAry = (int[][])ary1.ElementAt(0);
							clerk.AddSkill(skillId, skillAry[0][3]);
							int[][] baseParamAry = (int[][])ary2.ElementAt(0);

							for (int i = 0; i < baseParamAry.Length; i++)
							{
								clerk.AddBaseParam(i, baseParamAry[i][3]);
							}

							clerk.condition_value_ = AppData.ClampMin(clerk.condition_value_ - 20, 0);
							clerk.condition_week_ = 0;
							clerk.coachNum_++;

							//BGM再開
							apdat_.frmGame_.PlayMainBGM();

							//コーチメニューに戻る
							base.Pop();
						}
					}
				}
			}
			else if (type_ == 35 || type_ == 36 || type_ == 37)
			{
				//応募券
				if (type_ == 36 && frame_ == 1)
				{
					// Type 36 plays jingle 7 when frame_ equals 1.
					apdat_.PlayJingle(7);
				}

				//応募券フォーム
				if (type_ == 35)
				{
					const int LIST_NUM = 5;

					if (canvas_.CheckKeyRepeat(65536))
					{
						// Type 35 cycles value1_ over 5 entries.
						value1_ = (value1_ - 1 + LIST_NUM) % LIST_NUM;
					}

					if (canvas_.CheckKeyRepeat(262144))
					{
						value1_ = (value1_ + 1) % LIST_NUM;
					}
				}
				else if (type_ == 37)
				{
					//ラリーした結果表示の三行バージョン

					//select_カード選択行、value1_ カードページ、value2_決定済み
					//value3_scrollValuwとのくみあわせで今どこを
					//pivot 行数

					const int LIST_NUM3 = 30;//枡目

					// The card has 30 cells, 6 per row. The horizontal keys move by 1 and the
					// vertical keys by 6, both wrapping over 30: from cell 27, +6 gives 3.
					if (canvas_.CheckKeyRepeat(65536))
					{
						value1_ = (value1_ - 1 + LIST_NUM3) % LIST_NUM3;
					}

					if (canvas_.CheckKeyRepeat(262144))
					{
						value1_ = (value1_ + 1) % LIST_NUM3;
					}

					if (canvas_.CheckKeyRepeat(131072))
					{
						value1_ = (value1_ - 6 + LIST_NUM3) % LIST_NUM3;
					}

					if (canvas_.CheckKeyRepeat(524288))
					{
						value1_ = (value1_ + 6) % LIST_NUM3;
					}

					//今選択してるマスが、応募された、景品対象のリストに入っていたら
					//印つける。
					if (canvas_.CheckKeyRepeat(1048576))
					{
						// The first press looks for a prize whose prize[1] - 1 equals
						// stamp_endCardNum_ * 30 + value1_. On card 2, cell 4 gives 64, which
						// matches prize[1] = 65. A match stores its position in value3_ and sets
						// value2_ to 1.
						if (value2_ == 0)
						{
							value3_ = -1;
							int tmpIndex = udat_.stamp_endCardNum_ * LIST_NUM3 + value1_;

							for (int n = 0; n < prizeList_.Size(); n++)
							{
								Object[] obj = (Object[])(prizeList_.ElementAt(n));
								int[] prize = (int[])(obj[1]);

								if (prize[1] - 1 == tmpIndex)
								{
									value3_ = n;

									break;
								}
							}

							if (value3_ != -1)
							{
								value2_ = 1;
							}
						}
						else
						{
							// The second press stores tmpIndex + 1 into the held prize, so
							// prize[1] is a 1-based cell number counted across cards. When nothing
							// was found, value3_ is -1 and the press only resets value2_.
							value2_ = 0;

							if (value3_ != -1)
							{
								int tmpIndex = udat_.stamp_endCardNum_ * LIST_NUM3 + value1_;
								Object[] obj = (Object[])(prizeList_.ElementAt(value3_));
								int[] prize = (int[])(obj[1]);
								prize[1] = tmpIndex + 1;
							}
						}
					}

					//デバック用
					if (canvas_.CheckKeyRepeat(128))
					{
						// Key 128 logs the cell number of each prize.
						Log.Info("■SubForm.java update() ｽﾀﾝﾌﾟﾅﾝﾊﾞｰの出力 -------------------------", null);

						for (int n = 0; n < prizeList_.Size(); n++)
						{
							Object[] obj = (Object[])(prizeList_.ElementAt(n));
							int[] prize = (int[])(obj[1]);
							Log.Info(String.Empty + prize[1], null);
						}
					}
				}


				if (canvas_.CheckKeyPulse(1048576) || Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))
				{

					// Confirm does nothing on type 37; the other types pop.
					if (type_ == 37)
					{
						//選択実施したけどそれだけでおわっちゃダメ？
					}
					else
					{
						base.Pop();
					}
				}
				else if (apdat_.IsPushSoftLabel(3))
				{
					if (type_ == 37)
					{
						// On type 37, soft label 3 moves to the previous card and returns false
						// without popping. Soft label TYPE_BUSINESS_COUNTRYSELECT3 moves to the
						// next card.
						udat_.stamp_endCardNum_--;

						return false;
					}

					base.Pop();
				}
				else if (apdat_.IsPushSoftLabel(TYPE_STAMP_PRIZELIST))
				{
					if (!apdat_.CheckAlreadyEvent(TYPE_BUSINESS_TOUR))
					{
						apdat_.ExecEvent(TYPE_BUSINESS_TOUR, null, null);
					}

					base.Push(new SubForm(TYPE_STAMP_PRIZELIST));

					udat_.OffEventFlg(8);
				}
				else if (apdat_.IsPushSoftLabel(TYPE_BUSINESS_COUNTRYSELECT3))
				{
					udat_.stamp_endCardNum_++;
				}
			}
			else if (type_ == 38)
			{
				//スタンプ景品を選択しちゃう

				int len = ary1.Size();

				if (canvas_.CheckKeyRepeat(131072))
				{
					select_ = (select_ - 1 + len) % len;
				}

				if (canvas_.CheckKeyRepeat(524288))
				{
					select_ = (select_ + 1) % len;
				}

				int lcNum = 5;

				if (scrollValue_ > select_)
				{
					scrollValue_ = select_;
				}

				if (scrollValue_ + lcNum <= select_)
				{
					scrollValue_ = select_ - lcNum + 1;
				}

				if (canvas_.CheckKeyPulse(1048576) || Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))
				{
					//現在の入力を削除に初期化し全入力をプレゼントリストに入れて行く作業
					java.util.Vector prizeList = this.prizeList_;
					// index is the 1-based cell number, matching prize[1] as used in type 37. The
					// backward scan lets RemoveElementAt drop every match without shifting entries
					// that are still to be checked.
					int index = value1_ + 1;
					//同一IDのデータを末尾から調べて行って既存データを削除する。

					for (int n = prizeList.Size() - 1; n >= 0; n--)
					{
						Object[] obj = (Object[])(prizeList.ElementAt(n));
						int[] prize = (int[])(obj[1]);

						if (prize[1] == index)
						{
							prizeList.RemoveElementAt(n);
						}
					}

					//選択中のものが未選択ではないときにここを通過し、選択を登録している配列内部を更新して行く
					int[] prizeData = (int[])ary1.ElementAt(select_);

					// A prizeData[0] of -1 only clears the cell. Otherwise a new entry is added
					// with placeholder names, nums[1] = index, nums[2] = prizeData[1], nums[3] =
					// prizeData[0], and the other nums left at 0.
					if (prizeData[0] != -1)
					{
						String[] names = new String[2];
						names[0] = "temp_name";
						names[1] = "temp_explain";
						int[] nums = new int[6];
						nums[3] = prizeData[0];
						nums[2] = prizeData[1];
						nums[1] = index;
						prizeList.AddElement(new Object[] { names, nums });
					}

					base.Pop();
				}
				else if (apdat_.IsPushSoftLabel(3))
				{
					base.Pop();
				}
			}
			else
			{
				// Any type without a branch here is handled by Update2, whose result is returned.
				return(Update2());
			}

			// Branches that do not return earlier end the update with true.
			return true;
		}
	}
}
