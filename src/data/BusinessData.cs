using System;
using java.lang;
using kairo.unity.util;

namespace data
{
	/**
	 * 経営計画データ
	 */
	public class BusinessData : BaseData
	{
		public const int STATE_UNFINDED = 0;
		public const int STATE_FINDED = 1;

		//CSVからの取り込む値
		public String name_;
		public int type_;
		public int typeDetail_;
		public int dataId_;
		public int cost_;
		public int efValue_;
		public int haveMode_;

		//途中で編集する値
		public int haveNum_;
		public int sumIncome_;
		public int appearNum_;

		public BusinessData() {
		}

		// id, name, type, typeDetail, dataId, cost, efValue, haveMode, flag
		public BusinessData(String src) {
			int index = 0;
			String[] ss = StringUtil.Split(src, "\t");
			id_ = JInteger.ParseInt(ss[index++]);
			name_ = ss[index++];
			type_ = JInteger.ParseInt(ss[index++]);
			typeDetail_ = JInteger.ParseInt(ss[index++]);
			dataId_ = JInteger.ParseInt(ss[index++]);
			cost_ = JInteger.ParseInt(ss[index++]);
			efValue_ = JInteger.ParseInt(ss[index++]);
			haveMode_ = JInteger.ParseInt(ss[index++]);
			flag_ = JInteger.ParseInt(ss[index++]);
		}

		public String GetName() {
			return name_;
		}

		//セーブ・ロード
		public void Serialize(java.io.OutputStream os) {
			StreamUtil.WriteShort(os, state_);
			StreamUtil.WriteInt(os, stateCnt_);
			StreamUtil.WriteBoolean(os, new_);
			StreamUtil.WriteInt(os, haveNum_);
			StreamUtil.WriteInt(os, sumIncome_);
			StreamUtil.WriteInt(os, appearNum_);
		}

		public void Deserialize(java.io.InputStream s) {
			state_ = StreamUtil.ReadShort(s);
			stateCnt_ = StreamUtil.ReadInt(s);
			new_ = StreamUtil.ReadBoolean(s);
			haveNum_ = StreamUtil.ReadInt(s);
			sumIncome_ = StreamUtil.ReadInt(s);
			appearNum_ = StreamUtil.ReadInt(s);
		}

		//状態を変更する
		public void ChangeState(int state) {
			if (state_ == STATE_UNFINDED) {
				new_ = true;
			}
			state_ = state;
			stateCnt_ = 0;
		}

		//所持数を増やす(未検出なら検出状態に)
		public void AddData(int num) {
			haveNum_ += num;
			if (state_ == STATE_UNFINDED) {
				ChangeState(STATE_FINDED);
			}
		}

		//従業員へのイベント効果(社員研修): 基本パラメータ(運動・器用・知識・魅力)をそれぞれ efValue_ 上げる
		public void SetAsEventParam(ClerkData clerk) {
			for (int i = 0; i < ClerkData.BP_MAX; i++) {
				clerk.AddBaseParam(i, efValue_);
			}
		}
	}
}
