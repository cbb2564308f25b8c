/*
 * Redeems a coupon code. The code is trimmed and lowercased, the input is cleared, and DbMgr
 * classifies the result. Invalid, already handled and expired codes each show a localized OK
 * dialog.
 */
using UnityEngine;

public class CouponPanel : PanelBase {
	public UIInput m_inp_coupon;

	public void OnBtnOk() {
		string couponCode = m_inp_coupon.value.Trim().ToLower();
		m_inp_coupon.value = string.Empty;
		COUPON_RESULT_STATE result = SingleTon<DbMgr>.inst.ProcCouponState(couponCode);
		if (result == COUPON_RESULT_STATE.INVALID) {
			SingleTon<PopupDlgMgr>.inst.ShowOkDlg(SingleTon<LocaleMgr>.inst.Get("INVALID_COUPON_CODE"), null);
		} else if (result == COUPON_RESULT_STATE.HANDLED) {
			SingleTon<PopupDlgMgr>.inst.ShowOkDlg(SingleTon<LocaleMgr>.inst.Get("ALREADY_HANDLED_COUPON_CODE"), null);
		} else if (result == COUPON_RESULT_STATE.EXPIRED) {
			SingleTon<PopupDlgMgr>.inst.ShowOkDlg(SingleTon<LocaleMgr>.inst.Get("EXPIRED_COUPON_CODE"), null);			
		} else if (result == COUPON_RESULT_STATE.OK) {
			CouponDataRow cdr = SingleTon<DbMgr>.inst.GetCouponDataRow(couponCode);
			if (cdr != null) {
				// For an OK result, the reward is granted and the panel closed only when the
				// coupon's item id lies between GEM_SMALL and GEM_BIG. Any other item id, or a
				// missing data row, gives no feedback.
				if (cdr.item_id >= ITEM_ID.GEM_SMALL && cdr.item_id <= ITEM_ID.GEM_BIG) {
					SingleTon<NoticeMgr>.inst.Notice(SingleTon<LocaleMgr>.inst.Get("HANDLED_COUPON_CODE"), 0f);
					SingleTon<GuiMgr>.inst.UpdateAndNoticeReward(cdr.item_id, cdr.n_item_cnt);
					SingleTon<GuiMgr>.inst.OnBtnBack();
				}
			}
		}
	}
}
