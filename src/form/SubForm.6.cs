
/*
 * Runs one frame of key handling for the sub-form screens, choosing a branch by type_ and passing
 * any type not handled here on to Update3. Each branch reads keys from canvas_ and soft labels
 * from apdat_, and moves select_, page_ and scrollValue_ within the list held in ary1. On confirm
 * it changes game state through apdat_ and udat_ and opens or closes forms with Push and Pop.
 * Parent and child screens talk through subForm_ and result_: a parent keeps the child it pushed
 * in subForm_, and on a later frame reads the result_ the child set before it popped. Animated
 * screens compare frame_ with their ANIME tables, so a first confirm jumps to a checkpoint and
 * only a confirm at or past the last frame applies the reward and pops.
 */
namespace form {
	/// <summary>
	/// サブフォーム.
	/// </summary>
	public partial class SubForm : MyFormBase {
		/// <summary>
		/// サブフォームのキー入力による更新処理.
		/// <returns>trueの時、抜ける.</returns>
		/// </summary>
		public bool Update2() {
			if (type_ == 41) {
				UpdateEffect();
				// UpdateEffect advances the effects already running. When frame_ reaches the
				// second entry of STAMP_GETPRIZE_ANIME1, the prize burst effect 22 is added at
				// (120, 117) and sound 13 plays.
				if (frame_ == STAMP_GETPRIZE_ANIME1[1]) {
					int effectPosX = 120;
					int effectPosY = 117;
					AddEffectAnime(22, effectPosX, effectPosY, 0, 0);
					apdat_.PlaySe(13);
				}

				// 確定した.
				if (canvas_.CheckKeyPulse(1048576) || (kairo.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))) {
					// Each confirm jumps to the next checkpoint of STAMP_GETPRIZE_ANIME1. Before
					// the first checkpoint, frame_ is set to one less than it rather than to it,
					// so the equality test above can still match and the effect and sound are not
					// skipped. Only a confirm at or past the fourth entry grants the prize.
					if (frame_ < STAMP_GETPRIZE_ANIME1[1]) {
						frame_ = STAMP_GETPRIZE_ANIME1[1] - 1;
					} else if (frame_ < STAMP_GETPRIZE_ANIME1[2]) {
						frame_ = STAMP_GETPRIZE_ANIME1[2];
					} else if (frame_ < STAMP_GETPRIZE_ANIME1[3]) {
						frame_ = STAMP_GETPRIZE_ANIME1[3];
					} else {
						// The prize row is the int[] held in slot 1 of stampPrizeData_. Its index
						// 3 is the prize kind (1 to 6), index 4 is the id into the matching data
						// table, and index 5 is a quantity that only kind 5 uses. A kind outside 1
						// to 6 grants nothing, but the form still pops.
						object[] prizeData = stampPrizeData_;
						int[] prize = (int[])prizeData[1];
						int prizeType = prize[3];
						int prizeId = prize[4];
						int prizeValue = prize[5];
						if (prizeType == 1) {
							data.TenantData prizeTenant = apdat_.tenantData_[prizeId];
							data.TenantData.DiscoverTenant(prizeTenant);
							// A tenant prize is always marked as discovered. Its owned count is
							// raised only when flag bit 262144 is set on that tenant's data.
							if (kairo.unity.util.BitUtil.Check(prizeTenant.flag_, 262144)) {
								prizeTenant.AddHaveNum();
							}
						} else if (prizeType == 2) {
							data.BusinessData prizeBusiness = apdat_.businessData_[prizeId];
							// A business prize changes state only when haveMode_ is 0. When
							// haveMode_ is 1 it adds one to the stock instead. Other modes get
							// only the popup.
							if (prizeBusiness.haveMode_ == 0) {
								prizeBusiness.ChangeState(1);
							} else if (prizeBusiness.haveMode_ == 1) {
								prizeBusiness.AddData(1);
							}
							apdat_.AddPopupMessage(8, prizeBusiness.GetName());
						} else if (prizeType == 3) {
							data.ItemData prizeItem = apdat_.itemData_[prizeId];
							prizeItem.AddItem();
							apdat_.AddPopupMessage(15, prizeItem.name_);
						} else if (prizeType == 4) {
							udat_.AddCapstone(prizeId);
							apdat_.AddPopupMessage(1, game.UserData.CAPSTONE_POPUP_NAME[prizeId]);
							// This CheckAlreadyEvent and ExecEvent pair is the guard used all
							// through the method for one-time events: the event runs only if it
							// has never run before.
							if (! apdat_.CheckAlreadyEvent(18)) {
								apdat_.ExecEvent(18, null, null);
							}
						} else if (prizeType == 5) {
							udat_.AddHeartPoint(prizeValue);
							apdat_.AddPopupMessage(5, prizeValue + "");
						} else if (prizeType == 6) {
							// Kind 6 gives two different outcomes. The first time, it sets event
							// flag 67108864 and shows popup 37. Every later time, it sets flag
							// 134217728 and shows popup 38.
							if (! udat_.ChEventFlg(67108864)) {
								udat_.OnEventFlg(67108864);
								apdat_.AddPopupMessage(37, (string)null);
							} else {
								udat_.OnEventFlg(134217728);
								apdat_.AddPopupMessage(38, (string)null);
							}
						}

						// After a tenant prize, store type 1 opens the plain tenant info screen
						// and store type 3 opens the clerk-room variant. Both are opened with
						// isTenantConfirm_ set, so in the info branch below, confirm only closes
						// them and the tenant list cannot be paged. Store types 6 and 7 instead
						// trigger their one-time intro events.
						if (prizeType == 1) {
							data.TenantData infoTenant = apdat_.tenantData_[prizeId];
							SubForm infoForm = null;
							if (infoTenant.storeType_ == 1) {
								infoForm = new SubForm(TYPE_TENANT_INFO);
							} else if (infoTenant.storeType_ == 3) {
								infoForm = new SubForm(TYPE_TENANT_INFO_CLERKROOM);
							}
							if (infoForm != null) {
								infoForm.isTenantConfirm_ = true;
								infoForm.tenantData_ = infoTenant;
								apdat_.Push(infoForm);
							}
							if (infoTenant.storeType_ == 7 && ! apdat_.CheckAlreadyEvent(TYPE_INFO_TENANTBONUS)) {
								apdat_.ExecEvent(TYPE_INFO_TENANTBONUS, null, null);
							}
							if (infoTenant.storeType_ == 6 && ! apdat_.CheckAlreadyEvent(TYPE_EVENT_CLERK_APPEAR)) {
								apdat_.ExecEvent(TYPE_EVENT_CLERK_APPEAR, null, null);
							}
						}
						// The prize form closes after the rewards and any info form have been
						// queued. The value Pop returns is not passed on, so this frame returns
						// false.
						base.Pop();
					}
				}

			} else if (type_ == TYPE_STAMP_REQUEST) {
				// subForm_ is non-null only while a type 43 request detail form that this screen
				// pushed is outstanding. A result_ of 0 means the request was completed. The list
				// is then rebuilt, and the screen closes itself when no requests are left, since
				// the cursor arithmetic below divides by the list size.
				if (subForm_ != null) {
					if (subForm_.result_ == 0) {
						udat_.ReleaseRequestNew();
						RefreshRequestList();
						if (ary1.Size() == 0) {
							return base.Pop();
						}
					}
					subForm_ = null;
				}
				int requestNum = ary1.Size();
				if (canvas_.CheckKeyRepeat(131072)) {
					// The selection wraps around. For example, with 4 requests and select_ at 0,
					// key 131072 gives (0 - 1 + 4) % 4 = 3, and key 524288 from 3 gives 0.
					select_ = (select_ - 1 + requestNum) % requestNum;
				}
				if (canvas_.CheckKeyRepeat(524288)) {
					select_ = (select_ + 1) % requestNum;
				}
				// The visible window holds 5 rows starting at scrollValue_. If the cursor is above
				// the window, the window moves up to it. If the cursor is below the window, the
				// window moves down until the cursor is its last row. For example, with
				// scrollValue_ 2 and select_ 7, 2 + 5 <= 7 holds, so scrollValue_ becomes 3 and
				// rows 3 to 7 are shown.
				int dispNum = 5;
				if (scrollValue_ > select_) {
					scrollValue_ = select_;
				}
				if (scrollValue_ + dispNum <= select_) {
					scrollValue_ = select_ - dispNum + 1;
				}
				if (canvas_.CheckKeyRepeat(65536)) {
					// page_ cycles through three tab pages, 0 to 2, independently of the row
					// cursor.
					page_ = (page_ - 1 + 3) % 3;
				}
				if (canvas_.CheckKeyRepeat(262144)) {
					page_ = (page_ + 1) % 3;
				}

				if (canvas_.CheckKeyPulse(1048576) || (kairo.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))) {
					// The chosen request opens as a type 43 detail form. It is kept in subForm_ so
					// that its result_ is read at the top of this branch when control returns. A
					// request of request_type_ 14 also triggers one-time event 135 first.
					game.Request request = (game.Request)ary1.ElementAt(select_);
					if (! apdat_.CheckAlreadyEvent(135) && request.request_type_ == 14) {
						apdat_.ExecEvent(135, null, null);
					}
					subForm_ = new SubForm(43);
					subForm_.request_ = request;
					subForm_.stampRequestData_ = request.GetRequestData();
					base.Push(subForm_);
				} else if (apdat_.IsPushSoftLabel(3)) {
					udat_.ReleaseRequestNew();
					base.Pop();
				} else if (apdat_.IsPushSoftLabel(TYPE_BUSINESS_PROJECT)) {
					if (! apdat_.CheckAlreadyEvent(TYPE_BUSINESS_COUNTRYSELECT3)) {
						apdat_.ExecEvent(TYPE_BUSINESS_COUNTRYSELECT3, null, null);
					}
					base.Push(new SubForm(35));
					udat_.OffEventFlg(2);
				}

			} else if (type_ == 43) {
				// Here page_ selects the request itself, not a tab, and wraps over the number of
				// requests in ary1.
				int requestNum = ary1.Size();
				if (canvas_.CheckKeyRepeat(65536)) {
					page_ = (page_ - 1 + requestNum) % requestNum;
				}
				if (canvas_.CheckKeyRepeat(262144)) {
					page_ = (page_ + 1) % requestNum;
				}

				if (canvas_.CheckKeyPulse(1048576) || (kairo.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))) {
					game.Request request = (game.Request)ary1.ElementAt(page_);
					data.StampRequestData requestData = apdat_.stampRequestData_[request.stampRequestDataId_];
					// A request can be cleared only when isAchive_ is set, or when the
					// DEBUG_REQUEST_OK switch is 1. Otherwise the form closes with result_ 1, and
					// the list screen leaves the request in place.
					if (request.isAchive_ || game.UserData.DEBUG_REQUEST_OK == 1) {
						// Three forms are pushed in this order: the achievement form, the event
						// form that ExecEvent returns, and the clear form 40. The request data is
						// then moved to state 2.
						SubForm achiveForm = new SubForm(TYPE_STAMP_ACHIVE);
						achiveForm.request_ = request;
						achiveForm.stampRequestData_ = requestData;
						base.Push(achiveForm);

						int eventId = 0;
						int charaType = 0;
						int charaIndex = 0;
						string charaName = "";
						// typeGraphic_ chooses both the event pool and the character shown in the
						// event. Graphics 0 and 1 draw from the ids starting at 113 with fixed
						// character indexes 2 and 1. Graphic 2 draws from the ids starting at 108
						// with the request's typeCharaId_. Graphic 3 draws from the ids starting
						// at TYPE_UFO, with the merchant image and name. Any other graphic leaves
						// eventId at 0.
						if (request.typeGraphic_ == 0) {
							eventId = 113 + game.GameUtil.Random(4);
							charaType = 0;
							charaIndex = 2;
						} else if (request.typeGraphic_ == 1) {
							eventId = 113 + game.GameUtil.Random(4);
							charaType = 0;
							charaIndex = 1;
						} else if (request.typeGraphic_ == 2) {
							eventId = 108 + game.GameUtil.Random(5);
							charaType = 2;
							charaIndex = request.typeCharaId_;
						} else if (request.typeGraphic_ == 3) {
							eventId = TYPE_UFO + game.GameUtil.Random(7);
							charaType = 3;
							charaIndex = request.GetRequestData().merchant_img_;
							charaName = request.typeCharaName_;
						}
						SubForm eventForm = apdat_.ExecEvent(eventId, null, null);
						eventForm.humanCharaType_ = charaType;
						eventForm.humanCharaIndex_ = charaIndex;
						eventForm.humanCharaName_ = charaName;

						SubForm clearForm = new SubForm(40);
						clearForm.request_ = request;
						clearForm.stampRequestData_ = requestData;
						base.Push(clearForm);
						requestData.ChangeState(2);

						// Request types 11 and 15 take request_value_ units of the item
						// request_craft_ out of stock.
						if (request.request_type_ == 11 || request.request_type_ == 15) {
							data.ItemData requestItem = apdat_.itemData_[request.request_craft_];
							requestItem.SubItem(request.request_value_);
						}
						// Request type 10 uses stones. It takes them from the truck first, then
						// from the stock of each tenant whose store type is 5, in list order, and
						// stops as soon as the need reaches 0. For example, a need of 10 with 4 in
						// the truck and tenants holding 3 and 8 leaves the truck at 0, the first
						// tenant at 0, and the second tenant at 5.
						if (request.request_type_ == 10) {
							int stoneNum = request.request_value_;
							if (udat_.truckStoneNum_ >= stoneNum) {
								udat_.truckStoneNum_ -= stoneNum;
							} else {
								stoneNum -= udat_.truckStoneNum_;
								udat_.truckStoneNum_ = 0;
								for (int i = 0; i < udat_.tenantList_.Size(); i++) {
									game.Tenant stoneTenant = (game.Tenant)udat_.tenantList_.ElementAt(i);
									data.TenantData stoneTenantData = stoneTenant.GetTenantData();
									if (stoneTenantData.storeType_ != 5) {
										continue;
									}
									if (stoneTenant.stone_stockNum_ >= stoneNum) {
										stoneTenant.stone_stockNum_ -= stoneNum;
										stoneNum = 0;
										break;
									}
									stoneNum -= stoneTenant.stone_stockNum_;
									stoneTenant.stone_stockNum_ = 0;
								}
							}
							// The stone counts shown on the map have changed, so the game form is
							// told to redraw everything.
							apdat_.frmGame_.SetAllDraw();
						}
						if (! apdat_.CheckAlreadyEvent(302)) {
							apdat_.ExecEvent(302, null, null);
						}
						// The request is removed from the user's list and ary1 is rebuilt. Then
						// result_ 0 tells the request list screen that it was completed.
						udat_.stampRequestList_.RemoveElement(request);
						RefreshRequestList();
						result_ = 0;
						base.Pop();
					} else {
						result_ = 1;
						base.Pop();
					}
				} else if (apdat_.IsPushSoftLabel(3)) {
					base.Pop();
				}

			} else if (type_ == TYPE_STAMP_ACHIVE) {
				// Jingle 6 plays once, on frame 1 of page 0.
				if (frame_ == 1 && page_ == 0) {
					apdat_.PlayJingle(6);
				}

				if (canvas_.CheckKeyPulse(1048576) || (kairo.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))) {
					// The first confirm jumps to the end frame for the current page in
					// STAMP_ACHIVE_ANIME. Only a later confirm pays reward1_ and pops.
					if (frame_ < STAMP_ACHIVE_ANIME[page_]) {
						frame_ = STAMP_ACHIVE_ANIME[page_];
					} else if (frame_ >= STAMP_ACHIVE_ANIME[page_]) {
						game.Request achiveRequest = request_;
						// reward1_[0] is the reward kind. Kind 0 pays money, with reason code 4,
						// in the amount reward1_[1]. Kind 1 adds reward1_[1] heart points. Kind 2
						// adds one of the item whose id is reward1_[2], not reward1_[1].
						if (achiveRequest.reward1_[0] == 0) {
							apdat_.AddMoney(achiveRequest.reward1_[1], 4);
							apdat_.AddPopupMessage(22, main.AppData.CommaSeparate(achiveRequest.reward1_[1]) + "币");
						} else if (achiveRequest.reward1_[0] == 1) {
							udat_.AddHeartPoint(achiveRequest.reward1_[1]);
							apdat_.AddPopupMessage(22, MyFormBase.LT("ハート") + MyFormBase.LT("<0>個", (long)achiveRequest.reward1_[1]));
						} else if (achiveRequest.reward1_[0] == 2) {
							data.ItemData rewardItem = apdat_.itemData_[achiveRequest.reward1_[2]];
							rewardItem.AddItem();
							apdat_.AddPopupMessage(22, rewardItem.name_);
						}
						base.Pop();
					}
				}

			} else if (type_ == TYPE_STAMP_PRIZELIST) {
				// This prize list only browses. Confirm and back both just close it.
				int prizeNum = ary1.Size();
				if (canvas_.CheckKeyRepeat(131072)) {
					select_ = (select_ - 1 + prizeNum) % prizeNum;
				}
				if (canvas_.CheckKeyRepeat(524288)) {
					select_ = (select_ + 1) % prizeNum;
				}
				int dispNum = 5;
				if (scrollValue_ > select_) {
					scrollValue_ = select_;
				}
				if (scrollValue_ + dispNum <= select_) {
					scrollValue_ = select_ - dispNum + 1;
				}

				if (canvas_.CheckKeyPulse(1048576) || (kairo.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))) {
					base.Pop();
				} else if (apdat_.IsPushSoftLabel(3)) {
					base.Pop();
				}

			} else if (type_ == TYPE_BUSINESS_PROJECT) {
				// If any listed business has haveMode_ 0 and state_ 2, the list is rebuilt and
				// input is skipped for this frame, so the cursor never acts on a stale list.
				for (int i = 0; i < ary1.Size(); i++) {
					data.BusinessData checkBusiness = (data.BusinessData)ary1.ElementAt(i);
					if (checkBusiness.haveMode_ == 0 && checkBusiness.state_ == 2) {
						RefreshBusinessList();
						return false;
					}
				}
				int businessNum = ary1.Size();
				if (canvas_.CheckKeyRepeat(131072)) {
					select_ = (select_ - 1 + businessNum) % businessNum;
				}
				if (canvas_.CheckKeyRepeat(524288)) {
					select_ = (select_ + 1) % businessNum;
				}
				int dispNum = 5;
				if (scrollValue_ > select_) {
					scrollValue_ = select_;
				}
				if (scrollValue_ + dispNum <= select_) {
					scrollValue_ = select_ - dispNum + 1;
				}

				if (canvas_.CheckKeyPulse(1048576) || (kairo.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))) {
					data.BusinessData business = (data.BusinessData)ary1.ElementAt(select_);
					// A stock-limited business (haveMode_ 1) that has none left does nothing on
					// confirm.
					if (business.haveMode_ == 1 && business.haveNum_ == 0) {
						return false;
					}
					// Flag bit 16 makes the business cost heart points. If the player cannot pay,
					// event 12 runs and nothing starts. The points are taken here only when bit 8
					// is also set. Without bit 8 the cost is only checked at this point.
					if (kairo.unity.util.BitUtil.Check(business.flag_, 16)) {
						if (! udat_.ChPayHeartPoint(business.cost_)) {
							apdat_.ExecEvent(12, null, null);
							return false;
						}
						if (kairo.unity.util.BitUtil.Check(business.flag_, 8)) {
							udat_.SubHeartPoint(business.cost_);
						}
					}

					// Types 1 and 2 leave the menu for map placement. The game form enters state 6
					// or 7, the tenant build mode becomes 11 or 12, and the game form becomes the
					// current form, with a one-time tutorial event for each.
					if (business.type_ == 1) {
						apdat_.frmGame_.ChangeState(6);
						data.TenantData.ChangeTBMode(11);
						formMan_.ChangeCurrentForm(apdat_.frmGame_, false);
						if (! apdat_.CheckAlreadyEvent(TYPE_BUSINESS_TRADE_CLERK)) {
							apdat_.ExecEvent(TYPE_BUSINESS_TRADE_CLERK, null, null);
						}
					} else if (business.type_ == 2) {
						apdat_.frmGame_.ChangeState(7);
						data.TenantData.ChangeTBMode(12);
						formMan_.ChangeCurrentForm(apdat_.frmGame_, false);
						if (! apdat_.CheckAlreadyEvent(TYPE_BUSINESS_TRADE_ITEMADD)) {
							apdat_.ExecEvent(TYPE_BUSINESS_TRADE_ITEMADD, null, null);
						}
					} else if (business.type_ == 7) {
						// Type 7 hires a clerk. The business moves to state 2, then a get-object
						// form of kind 4 and clerk info form 26 are pushed for the clerk with the
						// same dataId_, and chClerkRoomMonth_ is set to 3.
						business.ChangeState(2);
						SubForm getClerkForm = new SubForm(TYPE_GET_OBJ);
						getClerkForm.getObjType_ = 4;
						getClerkForm.getObjValue_ = business.dataId_;
						base.Push(getClerkForm);
						SubForm clerkInfoForm = new SubForm(26);
						clerkInfoForm.clerkData_ = apdat_.clerkData_[business.dataId_];
						base.Push(clerkInfoForm);
						RefreshBusinessList();
						udat_.chClerkRoomMonth_ = 3;
					} else if (business.type_ == 8) {
						SubForm getCustomerForm = new SubForm(TYPE_GET_OBJ);
						getCustomerForm.getObjType_ = 5;
						getCustomerForm.getObjValue_ = business.dataId_;
						base.Push(getCustomerForm);
						business.ChangeState(2);
						RefreshBusinessList();
					} else if (business.type_ == 9) {
						// A tour cannot start again while the same business id is already in
						// udat_.businessList_. Event 180 reports this with the business name.
						bool isTouring = false;
						for (int i = 0; i < udat_.businessList_.Size(); i++) {
							data.BusinessData runBusiness = (data.BusinessData)udat_.businessList_.ElementAt(i);
							if (runBusiness.id_ == business.id_) {
								isTouring = true;
								break;
							}
						}
						if (isTouring) {
							apdat_.ExecEvent(180, business.GetName(), null);
							return false;
						}
						data.CustomerData tourCustomer = apdat_.customerData_[business.dataId_];
						SubForm tourForm = new SubForm(TYPE_BUSINESS_TOUR);
						tourForm.value1_ = 0;
						tourForm.customerData_ = tourCustomer;
						base.Push(tourForm);
						// Starting a tour resets the business's income and appearance counters,
						// uses one unit of stock if the business is stock-limited, and adds it to
						// the running list that the check above reads.
						business.sumIncome_ = 0;
						business.appearNum_ = 0;
						if (business.haveMode_ == 1) {
							business.haveNum_--;
						}
						udat_.businessList_.AddElement(business);
						RefreshBusinessList();
					} else if (business.type_ == 10) {
						SubForm asEventForm = new SubForm(TYPE_AS_EVENT_INFO);
						asEventForm.businessData_ = business;
						base.Push(asEventForm);
					} else if (business.type_ == 13) {
						if (! apdat_.CheckAlreadyEvent(80)) {
							apdat_.ExecEvent(80, null, null);
						}
						SubForm countryForm = new SubForm(TYPE_BUSINESS_COUNTRYSELECT3);
						base.Push(countryForm);
					} else if (business.type_ == 19) {
						SubForm asEventForm = new SubForm(TYPE_AS_EVENT_INFO);
						asEventForm.businessData_ = business;
						base.Push(asEventForm);
					} else if (business.type_ == 20) {
						SubForm asEventForm = new SubForm(TYPE_AS_EVENT_INFO);
						asEventForm.businessData_ = business;
						base.Push(asEventForm);
					} else if (business.type_ == 21) {
						if (! apdat_.CheckAlreadyEvent(TYPE_TENANT_INFO)) {
							apdat_.ExecEvent(TYPE_TENANT_INFO, null, null);
						}
						// Type 21 sells items. It first gathers every item with haveNum_ above 0.
						// If there are none, event 15 runs instead. Otherwise the shopping screen
						// opens with value1_ 1, which puts it into sell mode.
						java.util.Vector haveItems = new java.util.Vector();
						for (int i = 0; i < apdat_.itemData_.Length; i++) {
							data.ItemData haveItem = apdat_.itemData_[i];
							if (haveItem.haveNum_ > 0) {
								haveItems.AddElement(haveItem);
							}
						}
						if (haveItems.Size() == 0) {
							apdat_.ExecEvent(15, null, null);
							return false;
						}
						apdat_.ExecEvent(TYPE_TENANT_SELECT_EQUIPITEM, null, null);
						SubForm sellForm = new SubForm(TYPE_SHOPPING_ITEMSELECT);
						sellForm.value1_ = 1;
						base.Push(sellForm);
					} else if (business.type_ == 22) {
						SubForm asEventForm = new SubForm(TYPE_AS_EVENT_INFO);
						asEventForm.businessData_ = business;
						base.Push(asEventForm);
					} else if (business.type_ == 23) {
						SubForm asEventForm = new SubForm(TYPE_AS_EVENT_INFO);
						asEventForm.businessData_ = business;
						base.Push(asEventForm);
					}
				} else if (apdat_.IsPushSoftLabel(3)) {
					// Leaving this screen clears the new_ mark on every business data entry, not
					// only the listed ones.
					for (int i = 0; i < apdat_.businessData_.Length; i++) {
						apdat_.businessData_[i].new_ = false;
					}
					base.Pop();
				}

			} else if (type_ == TYPE_BUSINESS_COUNTRYSELECT3) {
				int countryNum = ary1.Size();
				if (canvas_.CheckKeyRepeat(65536)) {
					page_ = (page_ - 1 + countryNum) % countryNum;
				}
				if (canvas_.CheckKeyRepeat(262144)) {
					page_ = (page_ + 1) % countryNum;
				}

				if (canvas_.CheckKeyPulse(1048576) || (kairo.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))) {
					object[] countryInfo = (object[])ary1.ElementAt(page_);
					data.CountryData country = (data.CountryData)countryInfo[0];
					if (country.state_ == 1) {
						// Only countries in state 1 can be chosen. Here the trade cost is only
						// checked. It is taken from the player's money when the trade actually
						// departs, in the TYPE_BUSINESS_TRADE_START branch.
						if (! apdat_.ChPayMoney(country.tradeCost_)) {
							apdat_.ExecEvent(11, null, null);
							return false;
						}
						SubForm tradeStartForm = new SubForm(TYPE_BUSINESS_TRADE_START);
						tradeStartForm.businessData_ = businessData_;
						tradeStartForm.countryData_ = country;
						base.Push(tradeStartForm);
					}
				} else if (apdat_.IsPushSoftLabel(3)) {
					// Backing out clears event flag 32768 and the country new marks. The trade
					// start path does the same when a trade departs.
					udat_.OffEventFlg(32768);
					udat_.ReleaseCountryNew();
					base.Pop();
				}

			} else if (type_ == TYPE_BUSINESS_TOUR) {
				if (frame_ == 1) {
					apdat_.PlayJingle(7);
				}

				if (canvas_.CheckKeyPulse(1048576) || (kairo.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))) {
					// value1_ 0 is the outbound tour, which cannot be skipped: confirm only closes
					// it once frame_ reaches the last entry of MANYHUMAN_ANIME. value1_ 1 is the
					// return: the first confirm jumps to the second entry of
					// MANYHUMAN_TOUR_RETURN_ANIME, and only after the final frame does it record
					// business act 2 for the tour and close.
					if (value1_ == 0) {
						if (frame_ >= MANYHUMAN_ANIME[MANYHUMAN_ANIME.Length - 1]) {
							base.Pop();
						}
					} else if (value1_ == 1) {
						if (frame_ < MANYHUMAN_TOUR_RETURN_ANIME[1]) {
							frame_ = MANYHUMAN_TOUR_RETURN_ANIME[1];
						} else if (frame_ >= MANYHUMAN_TOUR_RETURN_ANIME[MANYHUMAN_TOUR_RETURN_ANIME.Length - 1]) {
							data.BusinessData tourBusiness = businessData_;
							game.Request.SetRequestBusinessAct(2, tourBusiness.dataId_);
							base.Pop();
						}
					}
				}

			} else if (type_ == TYPE_BUSINESS_TRADE_CUSTOMERSELECT) {
				int customerNum = ary1.Size();
				if (canvas_.CheckKeyRepeat(131072)) {
					select_ = (select_ - 1 + customerNum) % customerNum;
				}
				if (canvas_.CheckKeyRepeat(524288)) {
					select_ = (select_ + 1) % customerNum;
				}
				int dispNum = 5;
				if (scrollValue_ > select_) {
					scrollValue_ = select_;
				}
				if (scrollValue_ + dispNum <= select_) {
					scrollValue_ = select_ - dispNum + 1;
				}

				if (canvas_.CheckKeyPulse(1048576) || (kairo.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))) {
					// The chosen customer is passed on to the trade item screen.
					data.CustomerData tradeCustomer = (data.CustomerData)ary1.ElementAt(select_);
					SubForm tradeItemForm = new SubForm(TYPE_BUSINESS_TRADE_ITEM);
					tradeItemForm.customerData_ = tradeCustomer;
					base.Push(tradeItemForm);
				} else if (apdat_.IsPushSoftLabel(3)) {
					base.Pop();
				}

			} else if (type_ == TYPE_BUSINESS_TRADE_CLERK) {
				int clerkNum = ary1.Size();
				if (canvas_.CheckKeyRepeat(131072)) {
					select_ = (select_ - 1 + clerkNum) % clerkNum;
				}
				if (canvas_.CheckKeyRepeat(524288)) {
					select_ = (select_ + 1) % clerkNum;
				}
				int dispNum = 5;
				if (scrollValue_ > select_) {
					scrollValue_ = select_;
				}
				if (scrollValue_ + dispNum <= select_) {
					scrollValue_ = select_ - dispNum + 1;
				}

				if (canvas_.CheckKeyPulse(1048576) || (kairo.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))) {
					data.ClerkData tradeClerk = (data.ClerkData)ary1.ElementAt(select_);
					// The chosen clerk's id goes into tradeData_[5]. Trade start reads this slot
					// to send that clerk home, and the trade return reads it to choose whose
					// parameters go up.
					udat_.tradeData_[5] = tradeClerk.id_;
					base.Pop();
				} else if (apdat_.IsPushSoftLabel(3)) {
					base.Pop();
				}

			} else if (type_ == TYPE_BUSINESS_TRADE_ITEM) {
				// subForm_ being set means an item-add form has just returned. ary1 is rebuilt
				// from udat_.tradeItemData_ in the same order, with a -1 entry added at the end as
				// the add row. The cursor goes to that row and the window scrolls to show it. For
				// example, 7 items plus the add row give 8 entries, so select_ is 7 and
				// scrollValue_ is ClampMin(7 - 5 + 1, 0) = 3.
				if (subForm_ != null) {
					ary1 = new java.util.Vector();
					for (int i = 0; i < udat_.tradeItemData_.Size(); i++) {
						int tradeItemId = ((java.lang.JInteger)udat_.tradeItemData_.ElementAt(i)).IntValue();
						ary1.AddElement(new java.lang.JInteger(tradeItemId));
					}
					ary1.AddElement(new java.lang.JInteger(-1));
					subForm_ = null;
					select_ = ary1.Size() - 1;
					scrollValue_ = main.AppData.ClampMin(select_ - 5 + 1, 0);
				}
				int itemNum = ary1.Size();
				if (canvas_.CheckKeyRepeat(131072)) {
					select_ = (select_ - 1 + itemNum) % itemNum;
				}
				if (canvas_.CheckKeyRepeat(524288)) {
					select_ = (select_ + 1) % itemNum;
				}
				int dispNum = 5;
				if (scrollValue_ > select_) {
					scrollValue_ = select_;
				}
				if (scrollValue_ + dispNum <= select_) {
					scrollValue_ = select_ - dispNum + 1;
				}

				if (canvas_.CheckKeyPulse(1048576) || (kairo.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))) {
					int selectItemId = ((java.lang.JInteger)ary1.ElementAt(select_)).IntValue();
					// Confirm acts only on the -1 add row. Confirm on a listed item does nothing.
					// When the cargo already holds GetCargMax items, event 9 runs instead of
					// opening the add screen.
					if (selectItemId == -1) {
						if (udat_.tradeItemData_.Size() >= countryData_.GetCargMax()) {
							apdat_.ExecEvent(9, null, null);
							return false;
						}
						subForm_ = new SubForm(TYPE_BUSINESS_TRADE_ITEMADD);
						subForm_.customerData_ = customerData_;
						subForm_.countryData_ = countryData_;
						base.Push(subForm_);
					}
				} else if (apdat_.IsPushSoftLabel(3)) {
					udat_.ReleaseItemDataNew();
					base.Pop();
				} else if (apdat_.IsPushSoftLabel(19)) {
					// Removing is allowed only for a real item, never the add row. The same index
					// is removed from both ary1 and tradeItemData_, which match because ary1 was
					// built in cargo order. The window is then pulled back so it does not run past
					// the end. For example, with 6 entries and scrollValue_ 1, removing one leaves
					// 5, and 1 + 5 >= 5 sets scrollValue_ to 0.
					if (ary1.Size() > 1 && select_ < ary1.Size() - 1) {
						ary1.RemoveElementAt(select_);
						udat_.tradeItemData_.RemoveElementAt(select_);
						if (select_ >= ary1.Size()) {
							select_ = 0;
						}
						if (scrollValue_ + dispNum >= ary1.Size()) {
							scrollValue_ = ary1.Size() - dispNum;
						}
						if (scrollValue_ < 0) {
							scrollValue_ = 0;
						}
						if (scrollValue_ > select_) {
							scrollValue_ = select_;
						}
						if (scrollValue_ + dispNum <= select_) {
							scrollValue_ = select_ - dispNum + 1;
						}
					}
				}

			} else if (type_ == TYPE_BUSINESS_TRADE_ITEMADD) {
				int itemNum = ary1.Size();
				if (canvas_.CheckKeyRepeat(131072)) {
					select_ = (select_ - 1 + itemNum) % itemNum;
				}
				if (canvas_.CheckKeyRepeat(524288)) {
					select_ = (select_ + 1) % itemNum;
				}
				int dispNum = 5;
				if (scrollValue_ > select_) {
					scrollValue_ = select_;
				}
				if (scrollValue_ + dispNum <= select_) {
					scrollValue_ = select_ - dispNum + 1;
				}

				if (canvas_.CheckKeyPulse(1048576) || (kairo.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))) {
					// The chosen item's id is added to the cargo and dropped from this list so it
					// cannot be picked twice. Then the form closes, and the parent's subForm_
					// check rebuilds its list.
					data.ItemData addItem = (data.ItemData)ary1.ElementAt(select_);
					udat_.tradeItemData_.AddElement(new java.lang.JInteger(addItem.id_));
					ary1.RemoveElementAt(select_);
					if (ary1.Size() == 0) {
						return base.Pop();
					}
					if (select_ >= ary1.Size()) {
						select_ = 0;
					}
					base.Pop();
				} else if (apdat_.IsPushSoftLabel(3)) {
					base.Pop();
				}

			} else if (type_ == TYPE_BUSINESS_TRADE_START) {
				// Page 0 is a three-entry menu: clerk, cargo, and depart. Page 1 plays the
				// departure animation.
				if (page_ == 0) {
					int menuNum = 3;
					if (canvas_.CheckKeyRepeat(131072)) {
						select_ = (select_ - 1 + menuNum) % menuNum;
					}
					if (canvas_.CheckKeyRepeat(524288)) {
						select_ = (select_ + 1) % menuNum;
					}
				} else if (page_ == 1 && frame_ >= TRADESTART_ANIME[TRADESTART_ANIME.Length - 1]) {
					data.CountryData tradeCountry = countryData_;
					udat_.tradeData_[0] = 1;
					udat_.tradeData_[1] = 0;
					udat_.tradeData_[2] = tradeCountry.id_;
					udat_.tradeData_[8] = tradeCountry.GetMoveHow();
					for (int i = 0; i < udat_.tradeItemData_.Size(); i++) {
						int tradeItemId = ((java.lang.JInteger)udat_.tradeItemData_.ElementAt(i)).IntValue();
						data.ItemData tradeItem = apdat_.itemData_[tradeItemId];
						tradeItem.SubItem();
					}
					// The humans list is walked from the end, because removing at index i would
					// otherwise shift the next entry into i and skip it. Only clerk humans
					// (objType_ 0) whose id matches tradeData_[5] are sent home.
					for (int i = udat_.humans_.Size() - 1; i >= 0; i--) {
						game.Human tradeHuman = (game.Human)udat_.humans_.ElementAt(i);
						if (tradeHuman.objType_ != 0) {
							continue;
						}
						data.ClerkData humanClerk = tradeHuman.GetClerkData();
						if (humanClerk.id_ != udat_.tradeData_[5]) {
							continue;
						}
						tradeHuman.SetGoHome();
						udat_.humans_.RemoveElementAt(i);
					}
					SubForm2.SetTradeResult(countryData_);
					apdat_.SubMoney(tradeCountry.tradeCost_, 2);
					apdat_.AddPopupMessage(25, countryData_.name_);
					formMan_.ChangeCurrentForm(apdat_.frmGame_, false);
					udat_.OffEventFlg(32768);
					udat_.ReleaseCountryNew();
					return false;
				}

				if (canvas_.CheckKeyPulse(1048576) || (kairo.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))) {
					if (page_ == 0) {
						// Menu entry 2 departs only if at least one item is loaded. Otherwise
						// event 174 runs. Departing switches to page 1 and restarts frame_ at 0.
						if (select_ == 0) {
							if (! apdat_.CheckAlreadyEvent(TYPE_TENANT_INFO_CLERKROOM)) {
								apdat_.ExecEvent(TYPE_TENANT_INFO_CLERKROOM, null, null);
							}
							SubForm clerkSelectForm = new SubForm(TYPE_BUSINESS_TRADE_CLERK);
							base.Push(clerkSelectForm);
						} else if (select_ == 1) {
							if (! apdat_.CheckAlreadyEvent(TYPE_TENANT_CHANGE_CLERK)) {
								apdat_.ExecEvent(TYPE_TENANT_CHANGE_CLERK, null, null);
							}
							SubForm itemSelectForm = new SubForm(TYPE_BUSINESS_TRADE_ITEM);
							itemSelectForm.countryData_ = countryData_;
							base.Push(itemSelectForm);
						} else if (select_ == 2) {
							if (udat_.tradeItemData_.Size() == 0) {
								apdat_.ExecEvent(174, null, null);
								return false;
							}
							page_ = 1;
							frame_ = 0;
						}
					} else if (page_ == 1) {
						// During the departure animation, the first confirm jumps to the fifth
						// entry of TRADESTART_ANIME and the next confirm jumps to the end, which
						// fires the commit above.
						if (frame_ < TRADESTART_ANIME[4]) {
							frame_ = TRADESTART_ANIME[4];
						} else {
							frame_ = TRADESTART_ANIME[TRADESTART_ANIME.Length - 1];
						}
					}
				} else if (apdat_.IsPushSoftLabel(3) && page_ == 0) {
					base.Pop();
				}

			} else if (type_ == TYPE_BUSINESS_TRADE_RETURN) {
				// tradeData_[6] holds the trade outcome. Outcomes 1 and 2 play jingle 7 on page 1
				// and add effects. Outcome 0 adds to tradeFalseNum_ when confirmed.
				if (frame_ == 1 && page_ == 1) {
					int tradeResult = udat_.tradeData_[6];
					if (tradeResult == 1 || tradeResult == 2) {
						apdat_.PlayJingle(7);
					}
				}
				UpdateEffect();
				if (udat_.tradeData_[6] == 1 || udat_.tradeData_[6] == 2) {
					int animeEnd = TRADE_RETURN_ANIME[page_];
					// An effect is added when (frame_ + 15) % 30 == 26, which holds on frames 11,
					// 41, 71 and so on, and only once frame_ is within 5 frames of the page end.
					// Its position comes from RateConvert of a random value onto a span centred on
					// x 120, whose width is the value of TYPE_BUSINESS_TOUR, and a span around y
					// 103 that is 35 wide. Integer division makes the y bounds 86 and 120.
					if (page_ == 1 && (frame_ + 15) % 30 == 26 && frame_ >= animeEnd - 5) {
						int effectAreaW = TYPE_BUSINESS_TOUR;
						int effectAreaH = 35;
						int effectPosX = game.GameUtil.RateConvert(game.GameUtil.Random(TYPE_CAMEL_GET), 0, TYPE_MUMMY_CHANGE_CLERK, 120 - effectAreaW / 2, 120 + effectAreaW / 2, true);
						int effectPosY = game.GameUtil.RateConvert(game.GameUtil.Random(TYPE_CAMEL_GET), 0, TYPE_MUMMY_CHANGE_CLERK, 103 - effectAreaH / 2, 103 + effectAreaH / 2, true);
						AddEffectAnime(28, effectPosX, effectPosY, 0, 0);
					}
				}

				if (canvas_.CheckKeyPulse(1048576) || (kairo.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))) {
					if (frame_ < TRADE_RETURN_ANIME[page_]) {
						frame_ = TRADE_RETURN_ANIME[page_];
					} else if (frame_ >= TRADE_RETURN_ANIME[page_]) {
						// Page 0 leads straight to page 1 with frame_ reset. On page 1, the
						// outcome event runs with the country name, and then the result,
						// country-up and clerk-up forms are pushed in that order.
						if (page_ == 0) {
							page_ = 1;
							frame_ = 0;
						} else {
							data.CountryData returnCountry = apdat_.countryData_[udat_.tradeData_[2]];
							int returnResult = udat_.tradeData_[6];
							if (returnResult == 1) {
								apdat_.ExecEvent(144, returnCountry.name_, null);
							} else if (returnResult == 2) {
								apdat_.ExecEvent(143, returnCountry.name_, null);
							} else if (returnResult == 0) {
								apdat_.ExecEvent(145, returnCountry.name_, null);
								udat_.tradeFalseNum_++;
							}
							base.Push(new SubForm(TYPE_BUSINESS_TRADE_RESULT));
							SubForm countryUpForm = new SubForm(TYPE_BUSINESS_TRADE_COUNTRY_UP);
							base.Push(countryUpForm);
							SubForm clerkUpForm = new SubForm(TYPE_BUSINESS_TRADE_PUP);
							clerkUpForm.clerkData_ = apdat_.clerkData_[udat_.tradeData_[5]];
							base.Push(clerkUpForm);
							// Event 157 runs once, and only after two or more trades have ended
							// with outcome 0.
							if (! apdat_.CheckAlreadyEvent(157) && udat_.tradeFalseNum_ >= 2) {
								apdat_.ExecEvent(157, null, null);
							}
							// Only the first matching country flag is checked. Bit 2 leads to
							// event 314. Otherwise bit 4 leads to 315. Otherwise bit 8 leads to
							// 316. Each runs at most once.
							if (kairo.unity.util.BitUtil.Check(returnCountry.flag_, 2)) {
								if (! apdat_.CheckAlreadyEvent(314)) {
									apdat_.ExecEvent(314, null, null);
								}
							} else if (kairo.unity.util.BitUtil.Check(returnCountry.flag_, 4)) {
								if (! apdat_.CheckAlreadyEvent(315)) {
									apdat_.ExecEvent(315, null, null);
								}
							} else if (kairo.unity.util.BitUtil.Check(returnCountry.flag_, 8) && ! apdat_.CheckAlreadyEvent(316)) {
								apdat_.ExecEvent(316, null, null);
							}
							base.Pop();
						}
					}
				}

			} else if (type_ == TYPE_BUSINESS_TRADE_RESULT) {
				int dispNum = 5;
				// The result list scrolls only when it has more than 4 rows, and scrollValue_
				// wraps within 0 to scrollMax - 1. For example, 8 rows give scrollMax = 8 - 5 + 1
				// = 4, so scrollValue_ cycles from 0 to 3, and the last window shows rows 3 to 7.
				int scrollMax = main.AppData.ClampMin(ary1.Size() - dispNum + 1, 0);
				if (scrollMax > 0) {
					if (canvas_.CheckKeyRepeat(131072)) {
						scrollValue_ = (scrollValue_ - 1 + scrollMax) % scrollMax;
					}
					if (canvas_.CheckKeyRepeat(524288)) {
						scrollValue_ = (scrollValue_ + 1) % scrollMax;
					}
				}

				if (canvas_.CheckKeyPulse(1048576) || (kairo.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))) {
					base.Pop();
				}

			} else if (type_ == TYPE_BUSINESS_TRADE_COUNTRY_UP) {
				if (canvas_.CheckKeyPulse(1048576) || (kairo.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))) {
					// Confirm steps through checkpoints: 5 frames before the third entry of
					// COUNTRY_PUP_ANIME, then the fourth entry, then commit.
					if (frame_ < COUNTRY_PUP_ANIME[2] - 5) {
						frame_ = COUNTRY_PUP_ANIME[2] - 5;
					} else if (frame_ < COUNTRY_PUP_ANIME[3]) {
						frame_ = COUNTRY_PUP_ANIME[3];
					} else {
						udat_.ChCustomerAppear();
						// The first element of ary1 holds the country's value before the trade in
						// [0][1] and after it in [0][2]. One special present form is pushed for
						// each threshold in tss_value_ that this trade crossed, meaning before <
						// threshold <= after. For example, with thresholds 100, 200 and 300, going
						// from 150 to 320 crosses indexes 1 and 2 and pushes two forms.
						int[][] countryUpData = (int[][])ary1.ElementAt(0);
						int beforeValue = countryUpData[0][1];
						int afterValue = countryUpData[0][2];
						data.CountryData upCountry = apdat_.countryData_[udat_.tradeData_[2]];
						for (int i = 0; i < upCountry.tss_value_.Length; i++) {
							if (beforeValue < upCountry.tss_value_[i] && afterValue >= upCountry.tss_value_[i]) {
								SubForm presentForm = new SubForm(TYPE_BUSINESS_TRADE_SP_PRESENT);
								data.CustomerData presentCustomer = null;
								// The giver for threshold i is the i-th customer, counting from 0,
								// among those that are not flagged with bit 2, have state_ 2 and
								// come from this country. If there are fewer matches, the last
								// match is used. For example, with i = 1 and only one match,
								// skipNum never reaches 0 and that one match is kept.
								int skipNum = i;
								for (int j = 0; j < apdat_.customerData_.Length; j++) {
									data.CustomerData customer = apdat_.customerData_[j];
									if (kairo.unity.util.BitUtil.Check(customer.flag_, 2)) {
										continue;
									}
									if (customer.state_ != 2) {
										continue;
									}
									if (customer.fromCountry_ == upCountry.id_) {
										presentCustomer = customer;
										if (skipNum <= 0) {
											break;
										}
										skipNum--;
									}
								}
								// When no met customer matched, the first customer from this
								// country without flag bit 2 is used, whatever its state. If none
								// exists either, the form gets a null customer.
								if (presentCustomer == null) {
									for (int j = 0; j < apdat_.customerData_.Length; j++) {
										data.CustomerData customer = apdat_.customerData_[j];
										if (kairo.unity.util.BitUtil.Check(customer.flag_, 2)) {
											continue;
										}
										if (customer.fromCountry_ == upCountry.id_) {
											presentCustomer = customer;
											break;
										}
									}
								}
								presentForm.customerData_ = presentCustomer;
								// tss_root_ chooses the present. Root 0 gives one of the item in
								// tss_data_, and root 1 adds one to the business in tss_tourData_.
								// The reward is granted now, before the form is shown.
								if (upCountry.tss_root_[i] == 0) {
									data.ItemData presentItem = apdat_.itemData_[upCountry.tss_data_[i]];
									presentForm.itemData_ = presentItem;
									presentItem.AddItem();
								} else if (upCountry.tss_root_[i] == 1) {
									data.BusinessData presentBusiness = apdat_.businessData_[upCountry.tss_tourData_[i]];
									presentForm.businessData_ = presentBusiness;
									presentBusiness.AddData(1);
								}
								base.Push(presentForm);
							}
						}
						base.Pop();
					}
				}

			} else if (type_ == TYPE_BUSINESS_TRADE_SP_PRESENT) {
				if (canvas_.CheckKeyPulse(1048576) || (kairo.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))) {
					if (frame_ < TRADE_SPGET_ANIME[TRADE_SPGET_ANIME.Length - 1]) {
						frame_ = TRADE_SPGET_ANIME[TRADE_SPGET_ANIME.Length - 1];
					} else {
						base.Pop();
					}
				}

			} else if (type_ == TYPE_BUSINESS_TRADE_PUP) {
				if (canvas_.CheckKeyPulse(1048576) || (kairo.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))) {
					// Confirm steps through checkpoints: 5 frames before the third entry of
					// CLERK_BPUP_ANIME, then the fourth entry, then commit.
					if (frame_ < CLERK_BPUP_ANIME[2] - 5) {
						frame_ = CLERK_BPUP_ANIME[2] - 5;
					} else if (frame_ < CLERK_BPUP_ANIME[3]) {
						frame_ = CLERK_BPUP_ANIME[3];
					} else {
						// The four base parameters of clerkData_ each rise by column 3 of the
						// matching row of the first element of ary1.
						int[][] pupData = (int[][])ary1.ElementAt(0);
						for (int i = 0; i < 4; i++) {
							clerkData_.AddBaseParam(i, pupData[i][3]);
						}
						data.CountryData tradeCountry = apdat_.countryData_[udat_.tradeData_[2]];
						data.ClerkData tradeClerk = apdat_.clerkData_[udat_.tradeData_[5]];
						int tradeMoney = 0;
						// Each row of tradeResultData_ starts with its kind. Kind 0 adds its [2]
						// to the money total. Kind 1 gives one of item [2]. Kind 2 adds one to
						// business [2]. The money is paid as a single sum with reason code 2, and
						// the popup shows it even when the total is 0.
						for (int i = 0; i < udat_.tradeResultData_.Size(); i++) {
							int[] resultData = (int[])udat_.tradeResultData_.ElementAt(i);
							if (resultData[0] == 0) {
								tradeMoney += resultData[2];
							} else if (resultData[0] == 1) {
								data.ItemData resultItem = apdat_.itemData_[resultData[2]];
								resultItem.AddItem();
								apdat_.AddPopupMessage(15, resultItem.name_);
							} else if (resultData[0] == 2) {
								data.BusinessData resultBusiness = apdat_.businessData_[resultData[2]];
								resultBusiness.AddData(1);
								apdat_.AddPopupMessage(9, resultBusiness.GetName());
							}
						}
						apdat_.AddMoney(tradeMoney, 2);
						apdat_.AddPopupMessage(24, main.AppData.CommaSeparate(tradeMoney) + "币");
						tradeCountry.tradeMoney_ += tradeMoney;
						for (int i = 0; i < udat_.tradeItemData_.Size(); i++) {
							data.ItemData tradeItem = apdat_.itemData_[((java.lang.JInteger)udat_.tradeItemData_.ElementAt(i)).IntValue()];
							// Every item that was carried gets bit (1 << country id) set in
							// tradeStateFlag_, so country 3, for example, sets bit 8. This records
							// which countries each item has been traded to.
							tradeItem.tradeStateFlag_ = kairo.unity.util.BitUtil.On(tradeItem.tradeStateFlag_, 1 << tradeCountry.id_);
						}
						tradeClerk.tradeNum_++;
						apdat_.frmGame_.PlayMainBGM();
						base.Pop();
					}
				}

			} else if (type_ == TYPE_AS_EVENT_INFO) {
				// Two choices, 0 and 1, which keys 65536 and 262144 swap between. With only two
				// rows, the 5-row window clamp never moves scrollValue_ from 0.
				if (canvas_.CheckKeyRepeat(65536)) {
					select_ = (select_ - 1 + 2) % 2;
				}
				if (canvas_.CheckKeyRepeat(262144)) {
					select_ = (select_ + 1) % 2;
				}
				int dispNum = 5;
				if (scrollValue_ > select_) {
					scrollValue_ = select_;
				}
				if (scrollValue_ + dispNum <= select_) {
					scrollValue_ = select_ - dispNum + 1;
				}

				if (canvas_.CheckKeyPulse(1048576) || (kairo.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))) {
					// Choice 0 pays cost_ in heart points, uses one unit if the business is
					// stock-limited, and opens the animation form. The business's effect is
					// applied at the end of that animation. result_ 0 or 1 records the choice, and
					// the value Pop returns is passed on.
					if (select_ == 0) {
						data.BusinessData asBusiness = businessData_;
						if (! udat_.ChPayHeartPoint(asBusiness.cost_)) {
							apdat_.ExecEvent(12, null, null);
							return false;
						}
						udat_.SubHeartPoint(asBusiness.cost_);
						if (asBusiness.haveMode_ == 1) {
							asBusiness.haveNum_--;
						}
						SubForm animeForm = new SubForm(TYPE_AS_EVENT_ANIME);
						animeForm.businessData_ = asBusiness;
						base.Push(animeForm);
						result_ = 0;
					} else {
						result_ = 1;
					}
					return base.Pop();
				}
				if (apdat_.IsPushSoftLabel(3)) {
					result_ = 1;
					base.Pop();
				}

			} else if (type_ == TYPE_AS_EVENT_ANIME) {
				// Jingle 7 plays once, when frame_ reaches the second entry of ASEVENT_ANIME_TIME.
				// Confirm is ignored until the last entry, so this animation cannot be skipped.
				if (frame_ == ASEVENT_ANIME_TIME[1]) {
					apdat_.PlayJingle(7);
				}

				if (canvas_.CheckKeyPulse(1048576) || (kairo.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))) {
					if (frame_ >= ASEVENT_ANIME_TIME[ASEVENT_ANIME_TIME.Length - 1]) {
						data.BusinessData asBusiness = businessData_;
						// The effect depends on the business type. Type 20 calls SetAsEventParam
						// for every clerk whose state_ is not 0. Type 19 adds 8 to the slot of
						// businessClerkPupTimeWeek_ at index typeDetail_. Type 22 sends home every
						// customer human whose spType_ is 4. Type 23 raises condition for clerks
						// in state 2. Type 10 grants a vehicle and closes the business by moving
						// it to state 2.
						if (asBusiness.type_ == 20) {
							for (int i = 0; i < apdat_.clerkData_.Length; i++) {
								data.ClerkData clerk = apdat_.clerkData_[i];
								if (clerk.state_ == 0) {
									continue;
								}
								asBusiness.SetAsEventParam(clerk);
							}
						} else if (asBusiness.type_ == 19) {
							udat_.businessClerkPupTimeWeek_[asBusiness.typeDetail_] += 8;
						} else if (asBusiness.type_ == 22) {
							bool isGoHome = false;
							// The humans list is walked from the end so that RemoveElementAt does
							// not skip entries. The pyramid parameter rises by 10 only if at least
							// one human left.
							for (int i = udat_.humans_.Size() - 1; i >= 0; i--) {
								game.Human human = (game.Human)udat_.humans_.ElementAt(i);
								if (human.objType_ != 1) {
									continue;
								}
								data.CustomerData humanCustomer = human.GetCustomerData();
								if (humanCustomer.spType_ != 4) {
									continue;
								}
								human.SetGoHome();
								udat_.humans_.RemoveElementAt(i);
								isGoHome = true;
							}
							if (isGoHome) {
								int addParam = 10;
								udat_.AddSpPyaramidParam(addParam, 0);
								apdat_.AddPopupMessage(32, addParam + "");
							}
						} else if (asBusiness.type_ == 23) {
							for (int i = 0; i < apdat_.clerkData_.Length; i++) {
								data.ClerkData clerk = apdat_.clerkData_[i];
								if (clerk.state_ != 2) {
									continue;
								}
								// condition_value_ rises by efValue_, capped at the value of
								// TYPE_CAMEL_GET, and condition_week_ restarts at 0.
								clerk.condition_value_ = main.AppData.ClampMax(clerk.condition_value_ + asBusiness.efValue_, TYPE_CAMEL_GET);
								clerk.condition_week_ = 0;
							}
						} else if (asBusiness.type_ == 10) {
							SubForm vehicleForm = new SubForm(TYPE_GET_VEHICLE);
							vehicleForm.value1_ = 1;
							base.Push(vehicleForm);
							asBusiness.ChangeState(2);
						}
						// Types 20 and 23 change many clerks at once, so a follow-up list form is
						// pushed to show the result.
						if (asBusiness.type_ == 20 || asBusiness.type_ == 23) {
							SubForm afterForm = new SubForm(TYPE_AS_EVENT_AFTER);
							afterForm.businessData_ = businessData_;
							base.Push(afterForm);
						}
						return base.Pop();
					}
				}

			} else if (type_ == TYPE_AS_EVENT_AFTER) {
				int listNum = ary1.Size();
				if (canvas_.CheckKeyRepeat(131072)) {
					select_ = (select_ - 1 + listNum) % listNum;
				}
				if (canvas_.CheckKeyRepeat(524288)) {
					select_ = (select_ + 1) % listNum;
				}
				int dispNum = 5;
				if (scrollValue_ > select_) {
					scrollValue_ = select_;
				}
				if (scrollValue_ + dispNum <= select_) {
					scrollValue_ = select_ - dispNum + 1;
				}

				if (canvas_.CheckKeyPulse(1048576) || (kairo.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))) {
					return base.Pop();
				}
				if (apdat_.IsPushSoftLabel(3)) {
					return base.Pop();
				}

			} else if (type_ == TYPE_SHOPPING_ITEMSELECT) {
				// value1_ chooses the mode: 0 is buy, which also has two tab pages, and 1 is sell.
				// UpdateHelpMsg runs every frame for that mode.
				UpdateHelpMsg(value1_);
				int itemNum = ary1.Size();
				if (canvas_.CheckKeyRepeat(131072)) {
					select_ = (select_ - 1 + itemNum) % itemNum;
				}
				if (canvas_.CheckKeyRepeat(524288)) {
					select_ = (select_ + 1) % itemNum;
				}
				if (value1_ == 0) {
					if (canvas_.CheckKeyRepeat(65536)) {
						page_ = (page_ - 1 + 2) % 2;
					}
					if (canvas_.CheckKeyRepeat(262144)) {
						page_ = (page_ + 1) % 2;
					}
				}
				int dispNum = 5;
				if (scrollValue_ > select_) {
					scrollValue_ = select_;
				}
				if (scrollValue_ + dispNum <= select_) {
					scrollValue_ = select_ - dispNum + 1;
				}

				if (canvas_.CheckKeyPulse(1048576) || (kairo.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))) {
					// While the help message counter is running, the first confirm only resets and
					// restarts the help message, and the item is not touched.
					if (shopMode_helpMsgCnt > 0) {
						shopMode_helpMsgCnt = 0;
						SetHelpMsgInit(value1_);
						return false;
					}
					data.ItemData shopItem = (data.ItemData)ary1.ElementAt(select_);
					if (value1_ == 0 && ! apdat_.ChPayMoney(shopItem.price_)) {
						apdat_.ExecEvent(11, null, null);
						return false;
					}
					if (value1_ == 1) {
						// SellItem is given ary1 as well as the item. The cursor and window are
						// then clamped again because the list may have shrunk. For example, with 6
						// items and the last one selected, if one sale leaves 5, select_ wraps to
						// 0 and scrollValue_ follows it.
						udat_.SellItem(shopItem, ary1);
					}
					formMan_.DrawAllForms();
					if (select_ >= ary1.Size()) {
						select_ = 0;
					}
					if (scrollValue_ > select_) {
						scrollValue_ = select_;
					}
					if (scrollValue_ + dispNum <= select_) {
						scrollValue_ = select_ - dispNum + 1;
					}
					// This third clamp keeps the window full when the list shrinks, and the Clamp
					// call keeps select_ inside the list. For example, with scrollValue_ 1 and 5
					// items left, the window moves back to 0.
					if (scrollValue_ > ary1.Size() - dispNum) {
						scrollValue_ = main.AppData.ClampMin(ary1.Size() - dispNum, 0);
						select_ = main.AppData.Clamp(select_, 0, ary1.Size() - 1);
					}
					apdat_.PlaySe(19);
					// An empty list closes the shop, after event 13 in buy mode or event 14 in
					// sell mode.
					if (ary1.Size() == 0) {
						if (value1_ == 0) {
							apdat_.ExecEvent(13, null, null);
						} else if (value1_ == 1) {
							apdat_.ExecEvent(14, null, null);
						}
						return base.Pop();
					}
					// The help line shows half of the item's price, using integer division, so a
					// price of 151 shows 75.
					int sellPrice = shopItem.price_;
					sellPrice /= 2;
					SetHelpMsg(TBMODE_HELPMSG_ALLWAYS, sellPrice);
				} else if (apdat_.IsPushSoftLabel(3)) {
					udat_.ReleaseItemDataNew();
					base.Pop();
				}

			} else if (type_ == TYPE_TENANT_INFO || type_ == TYPE_TENANT_INFO_CLERKROOM) {
				// subForm_ here is the renewal form that this screen pushed. The build branch sets
				// its result_ to 1 after committing, and then this info screen closes as well.
				// Either way, the rest of this frame is skipped.
				if (subForm_ != null) {
					if (subForm_.result_ == 1) {
						base.Pop();
					}
					subForm_ = null;
					return false;
				}
				// In confirm mode, when there is no tenant, or when the game form reports that
				// business 1 cannot act at this tenant's address, a left label that is still the
				// TYPE_BUSINESS_TRADE_CLERK label is replaced with label 0. The right label comes
				// from the softLabels_ row for this form type.
				if (isTenantConfirm_ || tenant_ == null || ! apdat_.frmGame_.ChActBusiness(1, tenant_.baseAddress_, false)) {
					int[] labels = softLabels_[type_];
					if (leftSoftLabel_ == main.AppData.softLabels_[TYPE_BUSINESS_TRADE_CLERK]) {
						base.SetSoftLabel(main.AppData.softLabels_[0], main.AppData.softLabels_[labels[1]], (string)null, (string)null);
					}
				}
				if (! isTenantConfirm_) {
					// Outside confirm mode, page_ moves through the tenants in ary1. dispNum is 1,
					// so scrollValue_ always follows page_ exactly.
					int tenantNum = ary1.Size();
					if (canvas_.CheckKeyRepeat(131072)) {
						page_ = (page_ - 1 + tenantNum) % tenantNum;
					}
					if (canvas_.CheckKeyRepeat(524288)) {
						page_ = (page_ + 1) % tenantNum;
					}
					int dispNum = 1;
					if (scrollValue_ > page_) {
						scrollValue_ = page_;
					}
					if (scrollValue_ + dispNum <= page_) {
						scrollValue_ = page_ - dispNum + 1;
					}
				}

				if (canvas_.CheckKeyPulse(1048576) || (kairo.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))) {
					// In confirm mode, confirm only closes. Otherwise, only page 0 acts: the shop
					// variant opens equipment selection, after one-time event 140, and the
					// clerk-room variant opens clerk reassignment.
					if (isTenantConfirm_) {
						base.Pop();
					} else if (type_ == TYPE_TENANT_INFO) {
						if (page_ == 0) {
							if (! apdat_.CheckAlreadyEvent(140)) {
								apdat_.ExecEvent(140, null, null);
							}
							SubForm equipForm = new SubForm(TYPE_TENANT_SELECT_EQUIPITEM);
							equipForm.tenant_ = tenant_;
							base.Push(equipForm);
						}
					} else if (type_ == TYPE_TENANT_INFO_CLERKROOM) {
						if (page_ == 0) {
							SubForm changeClerkForm = new SubForm(TYPE_TENANT_CHANGE_CLERK);
							changeClerkForm.tenant_ = tenant_;
							base.Push(changeClerkForm);
						}
					} else {
						base.Pop();
					}
				} else if (apdat_.IsPushSoftLabel(3)) {
					base.Pop();
				} else if (apdat_.IsPushSoftLabel(TYPE_BUSINESS_TRADE_CLERK)) {
					// This soft label opens the renewal screen for this tenant. It is kept in
					// subForm_ so that its result_ is read when it returns.
					subForm_ = new SubForm(TYPE_TENANT_BUILDINFO_RENEWAL);
					subForm_.tenant_ = tenant_;
					subForm_.tenantData_ = tenant_.GetTenantData();
					base.Push(subForm_);
				} else if (apdat_.IsPushSoftLabel(22)) {
					// This soft label moves the camera to the clerk assigned to a clerk room,
					// which is store type 3. It does nothing when there is no tenant, the tenant
					// is another store type, or no clerk is assigned. It searches the clerk humans
					// on the map for that clerk's id. If that clerk is not on the map, event 167
					// names them instead.
					game.Tenant roomTenant = tenant_;
					if (roomTenant == null) {
						return false;
					}
					data.TenantData roomTenantData = roomTenant.GetTenantData();
					if (roomTenantData.storeType_ != 3) {
						return false;
					}
					data.ClerkData roomClerk = roomTenant.GetUserClerk();
					if (roomClerk == null) {
						return false;
					}
					game.Human clerkHuman = null;
					for (int i = 0; i < udat_.humans_.Size(); i++) {
						game.Human human = (game.Human)udat_.humans_.ElementAt(i);
						if (human.objType_ != 0) {
							continue;
						}
						data.ClerkData humanClerk = human.GetClerkData();
						if (humanClerk.id_ == roomClerk.id_) {
							clerkHuman = human;
							break;
						}
					}
					if (clerkHuman != null) {
						apdat_.camera.subHuman_ = clerkHuman;
						apdat_.camera.lastHuman_ = clerkHuman;
						apdat_.camera.ChangeState(1);
						formMan_.ChangeCurrentForm(apdat_.frmGame_, false);
					} else {
						apdat_.ExecEvent(167, roomClerk.name_, null);
					}
				}

			} else if (type_ == TYPE_TENANT_CHANGE_CLERK) {
				int clerkNum = ary1.Size();
				if (canvas_.CheckKeyRepeat(131072)) {
					select_ = (select_ - 1 + clerkNum) % clerkNum;
				}
				if (canvas_.CheckKeyRepeat(524288)) {
					select_ = (select_ + 1) % clerkNum;
				}
				int dispNum = 5;
				if (scrollValue_ > select_) {
					scrollValue_ = select_;
				}
				if (scrollValue_ + dispNum <= select_) {
					scrollValue_ = select_ - dispNum + 1;
				}

				if (canvas_.CheckKeyPulse(1048576) || (kairo.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))) {
					data.ClerkData newClerk = (data.ClerkData)ary1.ElementAt(select_);
					game.Tenant clerkRoom = tenant_;
					// The talk event is chosen from the rooms' rootIndex_. It stays
					// TYPE_GET_OBJ_FROM_AWARD when the clerk had no room before. Moving to a room
					// with a higher rootIndex_ draws from the ids starting at 178 when the new
					// rootIndex_ is 2, or from those starting at DEF_WSIZE_H6 when it is 1. A move
					// to a room whose rootIndex_ is the same or lower uses 175.
					int talkEventId = TYPE_GET_OBJ_FROM_AWARD;
					if (newClerk.GetClerkRoom() != null && clerkRoom != null) {
						game.Tenant oldRoom = newClerk.GetClerkRoom();
						data.TenantData oldRoomData = oldRoom.GetTenantData();
						data.TenantData newRoomData = clerkRoom.GetTenantData();
						if (newRoomData.rootIndex_ > oldRoomData.rootIndex_) {
							if (newRoomData.rootIndex_ == 2) {
								talkEventId = 178 + game.GameUtil.Random(2);
							} else if (newRoomData.rootIndex_ == 1) {
								talkEventId = DEF_WSIZE_H6 + game.GameUtil.Random(2);
							}
						} else {
							talkEventId = 175;
						}
					}
					// Both old links are released before the new one is registered: first the
					// room's current clerk, then the new clerk's previous room. Neither the room
					// nor the clerk stays linked twice.
					data.ClerkData.ReleaseClerkRoom(clerkRoom.GetUserClerk(), clerkRoom);
					data.ClerkData.ReleaseClerkRoom(newClerk, newClerk.GetClerkRoom());
					data.ClerkData.RegistClerkRoom(newClerk, clerkRoom);
					apdat_.ExecEvent(16, newClerk.name_, null);
					SubForm talkForm = apdat_.ExecEvent(talkEventId, null, null);
					talkForm.humanCharaType_ = 1;
					talkForm.humanCharaIndex_ = newClerk.id_;
					base.Pop();
				} else if (apdat_.IsPushSoftLabel(3)) {
					base.Pop();
				}

			} else if (type_ == TYPE_TENANT_SELECT_EQUIPITEM) {
				int itemNum = ary1.Size();
				if (canvas_.CheckKeyRepeat(131072)) {
					select_ = (select_ - 1 + itemNum) % itemNum;
				}
				if (canvas_.CheckKeyRepeat(524288)) {
					select_ = (select_ + 1) % itemNum;
				}
				int dispNum = 5;
				if (scrollValue_ > select_) {
					scrollValue_ = select_;
				}
				if (scrollValue_ + dispNum <= select_) {
					scrollValue_ = select_ - dispNum + 1;
				}
				formMan_.DrawAllForms();

				if (canvas_.CheckKeyPulse(1048576) || (kairo.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))) {
					game.Tenant equipTenant = tenant_;
					// Each entry of ary1 is an item id, and -1 means remove the equipped item.
					// Equipping always releases the current item first, so a tenant holds one item
					// at most, and UpdateTenantParam then recalculates the tenant's values.
					int equipItemId = ((java.lang.JInteger)ary1.ElementAt(select_)).IntValue();
					if (equipItemId == -1) {
						equipTenant.ReleaseItem();
						equipTenant.UpdateTenantParam();
					} else {
						data.ItemData equipItem = apdat_.itemData_[equipItemId];
						equipTenant.ReleaseItem();
						equipTenant.EquipItem(equipItem);
						equipTenant.UpdateTenantParam();
						if (equipItem.haveNum_ == 0) {
							ary1.RemoveElement(equipItem);
						}
						formMan_.DrawAllForms();
						if (select_ >= ary1.Size()) {
							select_ = 0;
						}
						if (scrollValue_ > select_) {
							scrollValue_ = select_;
						}
						if (scrollValue_ + dispNum <= select_) {
							scrollValue_ = select_ - dispNum + 1;
						}
						// After an equip changes the list, the window and cursor are clamped again
						// in the same way as in the shop. An emptied list runs event 14 and closes
						// with the value Pop returns.
						if (scrollValue_ > ary1.Size() - dispNum) {
							scrollValue_ = main.AppData.ClampMin(ary1.Size() - dispNum, 0);
							select_ = main.AppData.Clamp(select_, 0, ary1.Size() - 1);
						}
						apdat_.ExecEvent(149, equipItem.name_, null);
						if (ary1.Size() == 0) {
							apdat_.ExecEvent(14, null, null);
							return base.Pop();
						}
					}
					udat_.ReleaseItemDataNew();
					base.Pop();
				} else if (apdat_.IsPushSoftLabel(3)) {
					udat_.ReleaseItemDataNew();
					base.Pop();
				} else if (apdat_.IsPushSoftLabel(19)) {
					game.Tenant releaseTenant = tenant_;
					releaseTenant.ReleaseItem();
					releaseTenant.UpdateTenantParam();
					udat_.ReleaseItemDataNew();
					base.Pop();
				}

			} else if (type_ == TYPE_TENANT_BUILDINFO || type_ == TYPE_TENANT_BUILDINFO_RENEWAL) {
				// On frame 3, the one-time tutorial event runs and the rest of the frame is
				// skipped.
				if (frame_ == 3 && ! apdat_.CheckAlreadyEvent(TYPE_BUSINESS_TRADE_START)) {
					apdat_.ExecEvent(TYPE_BUSINESS_TRADE_START, null, null);
					return false;
				}
				int paramNum = 3;
				if (canvas_.CheckKeyRepeat(131072)) {
					select_ = (select_ - 1 + paramNum) % paramNum;
				}
				if (canvas_.CheckKeyRepeat(524288)) {
					select_ = (select_ + 1) % paramNum;
				}
				// Moving the cursor clears the two key-wait counters. Otherwise, each one counts
				// down by one per frame after it is set to 2 by an adjustment to the left or
				// right.
				if (canvas_.CheckKeyRepeat(131072) || canvas_.CheckKeyRepeat(524288)) {
					value1_ = 0;
					value2_ = 0;
				}
				int keyWait = 2;
				if (value1_ > 0) {
					value1_--;
				}
				if (value2_ > 0) {
					value2_--;
				}
				if (select_ < 3) {
					// Each row of ary1 is an int[] for one build parameter: [0] is the current
					// value, which stays between [1] and [2], [3] is an extra bonus, [4] is the
					// base value of the tenant parameter, and [5] and [6] are the range that [0]
					// is converted onto.
					int[] selectParam = (int[])ary1.ElementAt(select_);
					if (canvas_.CheckKeyRepeat(65536)) {
						selectParam[0] = main.AppData.ClampMin(selectParam[0] - 1, selectParam[1]);
						value1_ = keyWait;
					}
					if (canvas_.CheckKeyRepeat(262144)) {
						selectParam[0] = main.AppData.ClampMax(selectParam[0] + 1, selectParam[2]);
						value2_ = keyWait;
					}
				}

				// Confirm can also come from the TYPE_BUSINESS_TRADE_ITEMADD soft label.
				// GetBuildInfoEva gives the money cost (0), the heart cost (1) and the stone count
				// (2). A new build pays money with reason code 4, and a renewal pays heart points.
				// Either one stops, after event 11 or 12, if the player cannot pay.
				if (canvas_.CheckKeyPulse(1048576) || (kairo.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM)) || apdat_.IsPushSoftLabel(TYPE_BUSINESS_TRADE_ITEMADD)) {
					bool isRenewal = type_ == TYPE_TENANT_BUILDINFO_RENEWAL;
					int buildCost = GetBuildInfoEva(0, true, isRenewal);
					int renewalCost = GetBuildInfoEva(1, true, isRenewal);
					int stoneNum = GetBuildInfoEva(2, true, isRenewal);
					if (type_ == TYPE_TENANT_BUILDINFO) {
						if (! apdat_.ChPayMoney(buildCost)) {
							apdat_.ExecEvent(11, null, null);
							return false;
						}
						apdat_.SubMoney(buildCost, 4);
					} else if (type_ == TYPE_TENANT_BUILDINFO_RENEWAL) {
						if (! udat_.ChPayHeartPoint(renewalCost)) {
							apdat_.ExecEvent(12, null, null);
							return false;
						}
						udat_.SubHeartPoint(renewalCost);
					}
					game.Tenant buildTenant = null;
					if (type_ == TYPE_TENANT_BUILDINFO) {
						// A new build is placed through the game form at the stored build address
						// and orientation. If build mode is 0 and it uses stones, one-time event
						// 23 runs. A renewal instead resets the existing tenant to state 0, sets
						// its flag bit 2, and records the stones.
						buildTenant = apdat_.frmGame_.ProcBuild(data.TenantData.tenantBuildAddress, data.TenantData.tenantBuildInversion, stoneNum);
						if (data.TenantData.tenantBuildMode == 0 && stoneNum > 0 && ! apdat_.CheckAlreadyEvent(23)) {
							apdat_.ExecEvent(23, null, null);
						}
					} else if (type_ == TYPE_TENANT_BUILDINFO_RENEWAL) {
						buildTenant = tenant_;
						buildTenant.ChangeState(0);
						buildTenant.flag_ = kairo.unity.util.BitUtil.On(buildTenant.flag_, 2);
						buildTenant.buildStoneNum_ = stoneNum;
						apdat_.AddPopupMessage(7, (string)null);
					}
					if (buildTenant != null) {
						// Each build point grows by the amount raised above the minimum, plus the
						// bonus. For example, a row of 7, 3, 10, 2 adds 7 - 3 + 2 = 6.
						int[] param0 = (int[])ary1.ElementAt(0);
						buildTenant.buildPoint_[0] += param0[0] - param0[1];
						buildTenant.buildPoint_[0] += param0[3];
						int[] param1 = (int[])ary1.ElementAt(1);
						buildTenant.buildPoint_[1] += param1[0] - param1[1];
						buildTenant.buildPoint_[1] += param1[3];
						int[] param2 = (int[])ary1.ElementAt(2);
						buildTenant.buildPoint_[2] += param2[0] - param2[1];
						buildTenant.buildPoint_[2] += param2[3];
						int paramMode = 0;
						if (type_ == TYPE_TENANT_BUILDINFO_RENEWAL) {
							paramMode = 1;
						}
						int[] addParam = new int[5];
						int convValue = 0;
						// Each parameter is converted from 0 to [2] onto the range [5] to [6], and
						// the base [4] is subtracted. The three rows fill slots 0, 4 and 2 of the
						// five-slot array, so slots 1 and 3 stay 0. paramMode is 1 for a renewal
						// and 0 for a new build.
						for (int i = 0; i < 3; i++) {
							int[] buildParam = (int[])ary1.ElementAt(i);
							convValue = game.GameUtil.RateConvert(buildParam[0], 0, buildParam[2], buildParam[5], buildParam[6], true);
							int paramIndex = 0;
							if (i == 0) {
								paramIndex = 0;
							} else if (i == 1) {
								paramIndex = 4;
							} else if (i == 2) {
								paramIndex = 2;
							}
							addParam[paramIndex] = convValue - buildParam[4];
						}
						buildTenant.SetAddTenantParam(paramMode, addParam);
						buildTenant.UpdateTenantParam();
					}
					// The build-start notice is pushed with value1_ 1, the map leaves placement
					// state, and this form pops. result_ 1 is set after Pop, and the info screen
					// that pushed this form reads it on a later frame.
					SubForm buildStartForm = new SubForm(TYPE_TENANT_BUILD_START);
					buildStartForm.value1_ = 1;
					base.Push(buildStartForm);
					apdat_.frmGame_.ChangeState(0);
					apdat_.frmGame_.ClearTenantRect();
					base.Pop();
					result_ = 1;
				} else if (apdat_.IsPushSoftLabel(3)) {
					base.Pop();
				}

			} else if (type_ == TYPE_TENANT_BUILD_START) {
				formMan_.DrawAllForms();
				if (canvas_.CheckKeyPulse(1048576) || (kairo.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))) {
					// Sound 20 plays on confirm only when value1_ is 0. The build path sets
					// value1_ to 1. Soft label 21 opens the tenant list, form 80, in confirm mode.
					if (value1_ == 0) {
						apdat_.PlaySe(20);
					}
					base.Pop();
				} else if (apdat_.IsPushSoftLabel(3)) {
					base.Pop();
				} else if (apdat_.IsPushSoftLabel(21)) {
					SubForm tenantListForm = new SubForm(80);
					tenantListForm.isConfirm_ = true;
					base.Push(tenantListForm);
				}

			} else if (type_ == TYPE_TENANT_BUILD_END) {
				if (frame_ == 1 && page_ == 0) {
					apdat_.PlayJingle(7);
				}
				// Page 0 is a reveal, skipped in one step, and it leads to page 1. On page 1,
				// confirm steps through checkpoints: 10 frames before the third entry of
				// PYRAMID_CHARMUP_ANIME, then the fourth entry, then the page end. A confirm after
				// that closes the form.
				int animeEnd = TENANT_BUILDEND_ANIME[page_];
				if (canvas_.CheckKeyPulse(1048576) || (kairo.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))) {
					if (frame_ < animeEnd) {
						if (page_ == 0) {
							frame_ = animeEnd;
						} else if (page_ == 1) {
							if (frame_ < PYRAMID_CHARMUP_ANIME[2] - 10) {
								frame_ = PYRAMID_CHARMUP_ANIME[2] - 10;
							} else if (frame_ < PYRAMID_CHARMUP_ANIME[3]) {
								frame_ = PYRAMID_CHARMUP_ANIME[3];
							} else {
								frame_ = animeEnd;
							}
						}
					} else if (frame_ >= animeEnd) {
						if (page_ == 0) {
							frame_ = 0;
							page_++;
						} else {
							return base.Pop();
						}
					}
				}

			} else if (type_ == TYPE_SPFLOOR_DICTIONARY) {
				int spotNum = ary1.Size();
				if (canvas_.CheckKeyRepeat(65536)) {
					page_ = (page_ - 1 + spotNum) % spotNum;
				}
				if (canvas_.CheckKeyRepeat(262144)) {
					page_ = (page_ + 1) % spotNum;
				}
				if (canvas_.CheckKeyPulse(1048576) || (kairo.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))) {
					// Confirm and back both clear the power-spot new marks before closing.
					udat_.ReleasePowerSpotDataNew();
					base.Pop();
				} else if (apdat_.IsPushSoftLabel(3)) {
					udat_.ReleasePowerSpotDataNew();
					base.Pop();
				}

			} else if (type_ == TYPE_INFO_PYRAMID) {
				int menuNum = 3;
				if (canvas_.CheckKeyRepeat(131072)) {
					select_ = (select_ - 1 + menuNum) % menuNum;
				}
				if (canvas_.CheckKeyRepeat(524288)) {
					select_ = (select_ + 1) % menuNum;
				}
				if (canvas_.CheckKeyPulse(1048576) || (kairo.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))) {
					// The three menu entries open business screen 35, the item list, and the full
					// map.
					if (select_ == 0) {
						SubForm businessForm = new SubForm(35);
						base.Push(businessForm);
					} else if (select_ == 1) {
						SubForm itemForm = new SubForm(TYPE_INFO_ITEM);
						base.Push(itemForm);
					} else if (select_ == 2) {
						SubForm mapForm = new SubForm(TYPE_INFO_ALLMAP);
						base.Push(mapForm);
					}
				} else if (apdat_.IsPushSoftLabel(3)) {
					base.Pop();
				}

			} else if (type_ == TYPE_INFO_INCOME) {
				if (canvas_.CheckKeyRepeat(65536)) {
					page_ = (page_ - 1 + 2) % 2;
				}
				if (canvas_.CheckKeyRepeat(262144)) {
					page_ = (page_ + 1) % 2;
				}
				// Only the plain confirm pulse closes this screen. The debug key state is not
				// accepted here.
				if (canvas_.CheckKeyPulse(1048576)) {
					return base.Pop();
				}
				if (apdat_.IsPushSoftLabel(3)) {
					return base.Pop();
				}

			} else if (type_ == TYPE_INFO_COUNTRY) {
				int countryNum = ary1.Size();
				if (canvas_.CheckKeyRepeat(65536)) {
					page_ = (page_ - 1 + countryNum) % countryNum;
				}
				if (canvas_.CheckKeyRepeat(262144)) {
					page_ = (page_ + 1) % countryNum;
				}
				if (canvas_.CheckKeyPulse(1048576) || (kairo.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))) {
					object[] countryInfo = (object[])ary1.ElementAt(page_);
					data.CountryData country = (data.CountryData)countryInfo[0];
					// Only countries in state 1 open their customer group screen, and page_ is
					// copied into it.
					if (country.state_ == 1) {
						SubForm groupForm = new SubForm(TYPE_INFO_CUSTOMER_GROUP);
						groupForm.countryData_ = country;
						groupForm.page_ = page_;
						base.Push(groupForm);
					}
				} else if (apdat_.IsPushSoftLabel(3)) {
					udat_.ReleaseCountryNew();
					base.Pop();
				}

			} else if (type_ == TYPE_INFO_CUSTOMER_GROUP) {
				int customerNum = ary1.Size();
				if (canvas_.CheckKeyRepeat(131072)) {
					select_ = (select_ - 1 + customerNum) % customerNum;
				}
				if (canvas_.CheckKeyRepeat(524288)) {
					select_ = (select_ + 1) % customerNum;
				}
				int dispNum = 5;
				if (scrollValue_ > select_) {
					scrollValue_ = select_;
				}
				if (scrollValue_ + dispNum <= select_) {
					scrollValue_ = select_ - dispNum + 1;
				}
				if (canvas_.CheckKeyPulse(1048576) || (kairo.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))) {
					data.CustomerData customer = (data.CustomerData)ary1.ElementAt(select_);
					// Only customers with state_ 2 open the detail form 24. Other entries cannot
					// be selected.
					if (customer.state_ == 2) {
						SubForm customerForm = new SubForm(24);
						customerForm.customerData_ = customer;
						base.Push(customerForm);
					}
				} else if (apdat_.IsPushSoftLabel(3)) {
					base.Pop();
				}

			} else if (type_ == TYPE_INFO_CUSTOMER) {
				int customerNum = ary1.Size();
				if (canvas_.CheckKeyRepeat(131072)) {
					select_ = (select_ - 1 + customerNum) % customerNum;
				}
				if (canvas_.CheckKeyRepeat(524288)) {
					select_ = (select_ + 1) % customerNum;
				}
				// This list shows 4 rows, not 5, so the window clamp uses 4.
				int dispNum = 4;
				if (scrollValue_ > select_) {
					scrollValue_ = select_;
				}
				if (scrollValue_ + dispNum <= select_) {
					scrollValue_ = select_ - dispNum + 1;
				}
				if (canvas_.CheckKeyPulse(1048576) || (kairo.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))) {
					base.Pop();
				} else if (apdat_.IsPushSoftLabel(3)) {
					base.Pop();
				}

			} else if (type_ == TYPE_INFO_CLERK) {
				int clerkNum = ary1.Size();
				if (canvas_.CheckKeyRepeat(131072)) {
					select_ = (select_ - 1 + clerkNum) % clerkNum;
				}
				if (canvas_.CheckKeyRepeat(524288)) {
					select_ = (select_ + 1) % clerkNum;
				}
				int dispNum = 5;
				if (scrollValue_ > select_) {
					scrollValue_ = select_;
				}
				if (scrollValue_ + dispNum <= select_) {
					scrollValue_ = select_ - dispNum + 1;
				}
				// A clerk has four detail pages, which keys 65536 and 262144 cycle through
				// separately from the row cursor.
				int pageNum = 4;
				if (canvas_.CheckKeyRepeat(65536)) {
					page_ = (page_ - 1 + pageNum) % pageNum;
				}
				if (canvas_.CheckKeyRepeat(262144)) {
					page_ = (page_ + 1) % pageNum;
				}
				if (canvas_.CheckKeyPulse(1048576) || (kairo.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))) {
					data.ClerkData clerk = (data.ClerkData)ary1.ElementAt(select_);
					SubForm clerkForm = new SubForm(25);
					clerkForm.clerkData_ = clerk;
					base.Push(clerkForm);
				} else if (apdat_.IsPushSoftLabel(3)) {
					base.Pop();
				}

			} else if (type_ == TYPE_INFO_ITEM) {
				int itemNum = ary1.Size();
				if (canvas_.CheckKeyRepeat(131072)) {
					select_ = (select_ - 1 + itemNum) % itemNum;
				}
				if (canvas_.CheckKeyRepeat(524288)) {
					select_ = (select_ + 1) % itemNum;
				}
				int dispNum = 5;
				if (scrollValue_ > select_) {
					scrollValue_ = select_;
				}
				if (scrollValue_ + dispNum <= select_) {
					scrollValue_ = select_ - dispNum + 1;
				}
				// This list has no confirm action. Only the debug key state or back closes it, and
				// both clear the item new marks.
				if (kairo.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM)) {
					udat_.ReleaseItemDataNew();
					base.Pop();
				} else if (apdat_.IsPushSoftLabel(3)) {
					udat_.ReleaseItemDataNew();
					base.Pop();
				}

			} else if (type_ == TYPE_INFO_ALLMAP) {
				formMan_.DrawAllForms();
				if (canvas_.CheckKeyPulse(1048576) || (kairo.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))) {
					base.Pop();
				} else if (apdat_.IsPushSoftLabel(3)) {
					base.Pop();
				}

			} else if (type_ == 80) {
				int tenantNum = ary1.Size();
				if (canvas_.CheckKeyRepeat(131072)) {
					select_ = (select_ - 1 + tenantNum) % tenantNum;
				}
				if (canvas_.CheckKeyRepeat(524288)) {
					select_ = (select_ + 1) % tenantNum;
				}
				int dispNum = 5;
				if (scrollValue_ > select_) {
					scrollValue_ = select_;
				}
				if (scrollValue_ + dispNum <= select_) {
					scrollValue_ = select_ - dispNum + 1;
				}
				int pageNum = 5;
				if (canvas_.CheckKeyRepeat(65536)) {
					page_ = (page_ - 1 + pageNum) % pageNum;
				}
				if (canvas_.CheckKeyRepeat(262144)) {
					page_ = (page_ + 1) % pageNum;
				}
				if (canvas_.CheckKeyPulse(1048576) || (kairo.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))) {
					// Unless the list was opened in confirm mode, picking a tenant pushes a camera
					// move to the centre of its footprint. That is the screen position of its base
					// map chip plus half its size in tiles, so a tenant 2 tiles wide is offset by
					// exactly T_W. The list closes either way.
					if (! isConfirm_) {
						game.Tenant jumpTenant = (game.Tenant)ary1.ElementAt(select_);
						data.TenantData jumpTenantData = jumpTenant.GetTenantData();
						SubForm cameraForm = new SubForm(TYPE_CAMERACURSOR_MOVE);
						int[] chipPos = game.Map.MAPCHIP_SPOS[jumpTenant.baseAddress_[1]][jumpTenant.baseAddress_[0]];
						cameraForm.cameraMovePos[0] = chipPos[0] + game.Camera.T_W * jumpTenantData.sizeW_ / 2;
						cameraForm.cameraMovePos[1] = chipPos[1] + game.Camera.TR_H * jumpTenantData.sizeH_ / 2;
						base.Push(cameraForm);
					}
					base.Pop();
				} else if (apdat_.IsPushSoftLabel(3)) {
					base.Pop();
				} else if (apdat_.IsPushSoftLabel(TYPE_BUSINESS_TOUR)) {
					SubForm bonusForm = new SubForm(TYPE_INFO_TENANTBONUS);
					base.Push(bonusForm);
				}

			} else if (type_ == TYPE_INFO_TENANTBONUS) {
				// The cursor moves only when the bonus list is not empty, because its size is the
				// modulus.
				if (ary1.Size() > 0) {
					int bonusNum = ary1.Size();
					if (canvas_.CheckKeyRepeat(131072)) {
						select_ = (select_ - 1 + bonusNum) % bonusNum;
					}
					if (canvas_.CheckKeyRepeat(524288)) {
						select_ = (select_ + 1) % bonusNum;
					}
				}
				int dispNum = 5;
				if (scrollValue_ > select_) {
					scrollValue_ = select_;
				}
				if (scrollValue_ + dispNum <= select_) {
					scrollValue_ = select_ - dispNum + 1;
				}
				if (canvas_.CheckKeyPulse(1048576) || (kairo.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))) {
					base.Pop();
				} else if (apdat_.IsPushSoftLabel(3)) {
					base.Pop();
				}

			} else if (type_ == TYPE_EVENT_CLERK_APPEAR) {
				if (frame_ == 1 && page_ == 1) {
					apdat_.PlayJingle(7);
				}
				// GetFullMoonAnimeAry gives the frame table for the mode in value1_. Mode 0 has
				// two pages and the same charm-up checkpoints as the build end. Mode 1 skips
				// straight to the end. Mode 2 steps through entries 0, 2 and 4. Every mode
				// restarts the main music as it closes.
				int[] animeAry = GetFullMoonAnimeAry(value1_);
				if (canvas_.CheckKeyPulse(1048576) || (kairo.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))) {
					if (value1_ == 0) {
						if (frame_ < animeAry[animeAry.Length - 1]) {
							if (frame_ < PYRAMID_CHARMUP_ANIME[2] - 10) {
								frame_ = PYRAMID_CHARMUP_ANIME[2] - 10;
							} else if (frame_ < PYRAMID_CHARMUP_ANIME[3]) {
								frame_ = PYRAMID_CHARMUP_ANIME[3];
							} else {
								frame_ = animeAry[animeAry.Length - 1];
							}
						} else if (frame_ >= animeAry[animeAry.Length - 1]) {
							if (page_ == 0) {
								page_ = 1;
								frame_ = 0;
							} else if (page_ == 1) {
								apdat_.frmGame_.PlayMainBGM();
								return base.Pop();
							}
						}
					} else if (value1_ == 1) {
						if (frame_ < animeAry[animeAry.Length - 1]) {
							frame_ = animeAry[animeAry.Length - 1];
						} else if (frame_ >= animeAry[animeAry.Length - 1]) {
							apdat_.frmGame_.PlayMainBGM();
							return base.Pop();
						}
					} else if (value1_ == 2) {
						if (frame_ < animeAry[animeAry.Length - 1]) {
							if (frame_ < animeAry[0]) {
								frame_ = animeAry[0];
							} else if (frame_ < animeAry[2]) {
								frame_ = animeAry[2];
							} else if (frame_ < animeAry[4]) {
								frame_ = animeAry[4];
							}
						} else if (frame_ >= animeAry[animeAry.Length - 1]) {
							apdat_.frmGame_.PlayMainBGM();
							return base.Pop();
						}
					}
				}

			} else if (type_ == TYPE_GET_OBJ || type_ == TYPE_GET_OBJ_FROM_CHARA || type_ == TYPE_GET_OBJ_FROM_AWARD) {	// オブジェクト情報受取(ルール名、テナント名、商品名 等).
				if (frame_ == 1) {
					apdat_.PlayJingle(7);
				}

				if (canvas_.CheckKeyPulse(1048576) || (kairo.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))) {
					// Frame 40 is the end of the reveal here. The first confirm jumps to it, and
					// the next one grants the object by getObjType_ and closes.
					if (frame_ < 40) {
						frame_ = 40;
					} else if (frame_ >= 40) {
						if (getObjType_ == 0) {	// カブ.
							apdat_.AddMoney(getObjValue_, 4);

						} else if (getObjType_ == 3) {	// 新ルール.
							apdat_.AddPopupMessage(1, game.UserData.CAPSTONE_POPUP_NAME[getObjValue_]);
							// A new rule also marks the capstone tenant as discovered before the
							// rule is added.
							data.TenantData.DiscoverTenant(data.TenantData.tenantData_capStone);
							udat_.AddCapstone(getObjValue_);

						} else if (getObjType_ == 4) {	// 新店員.
							data.ClerkData gcrClerk = apdat_.clerkData_[getObjValue_];
							gcrClerk.ChangeState(2);
							apdat_.AddPopupMessage(10, gcrClerk.name_);
							// Gaining a clerk triggers one-time event TYPE_INFO_COUNTRY.
							if (! apdat_.CheckAlreadyEvent(TYPE_INFO_COUNTRY)) {
								apdat_.ExecEvent(TYPE_INFO_COUNTRY, null, null);
							}

						} else if (getObjType_ == 5) {	// 新客.
							data.CustomerData gcrCustomer = apdat_.customerData_[getObjValue_];
							gcrCustomer.ChangeState(2);
							apdat_.AddPopupMessage(11, gcrCustomer.name_);

						} else if (getObjType_ == 7) {	// 新アイテム.
							data.ItemData gcrItem = apdat_.itemData_[getObjValue_];
							gcrItem.AddItem();
							apdat_.AddPopupMessage(26, gcrItem.name_);

						} else if (getObjType_ == 2) {	// テナント情報入手.
							data.TenantData gcrTenant = apdat_.tenantData_[getObjValue_];
							data.TenantData.DiscoverTenant(gcrTenant);
							apdat_.AddPopupMessage(12, gcrTenant.name_);
						}

						return base.Pop();
					}
				}

			} else if (type_ == TYPE_GET_OBJ_FROM_STAMP) {	// スタンプからオブジェクト入手.
				if (frame_ == 1) {
					apdat_.PlayJingle(7);
				}
				UpdateEffect();
				// The burst effect is added once, at the first entry of GETOBJ_STAMP_ANIME. Of the
				// object kinds, only money (kind 0) is granted on this screen.
				if (frame_ == GETOBJ_STAMP_ANIME[0]) {
					int effectPosX = 120;
					int effectPosY = 108;
					AddEffectAnime(22, effectPosX, effectPosY, 0, 0);
				}

				// 確定した.
				if (canvas_.CheckKeyPulse(1048576) || (kairo.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))) {
					// アニメーション終了
					if (frame_ < GETOBJ_STAMP_ANIME[GETOBJ_STAMP_ANIME.Length - 1]) {
						frame_ = GETOBJ_STAMP_ANIME[GETOBJ_STAMP_ANIME.Length - 1];
					} else if (frame_ >= GETOBJ_STAMP_ANIME[GETOBJ_STAMP_ANIME.Length - 1]) {
						// カブ.
						if (getObjType_ == 0) {
							apdat_.AddMoney(getObjValue_, 4);
						}
						return base.Pop();
					}
				}

			} else if (type_ == TYPE_GET_VEHICLE) {
				if (frame_ == 1) {
					apdat_.PlayJingle(7);
				}

				if (canvas_.CheckKeyPulse(1048576) || (kairo.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_TENANT_INFO_CLERKROOM))) {
					if (frame_ < 40) {
						frame_ = 40;
					} else if (frame_ >= 40) {
						// value1_ 1, which the type 10 business event sets, turns on event flag
						// 4096 and registers vehicle 1 with the values 5 and 0.
						if (value1_ == 1) {	// 飛行車.
							udat_.OnEventFlg(4096);
							game.VehicleManager.GetInstance().RegistVehicle(1, new int[]{5, 0});
							apdat_.AddPopupMessage(34, (string)null);
						}

						return base.Pop();
					}
				}
			} else {
				// Form types not handled in this method are passed on to Update3, and its return
				// value is returned as is.
				return Update3();
			}
			// Every branch that does not return the result of Pop or Update3 ends here, so the
			// screen stays open unless the form stack itself was changed.
			return false;
		}

	}
}
