/*
 * Tags a map tile with a localisation key for its area name and an optional fast-travel point. The
 * name is translated on request, and fast travel acts only when a point has been assigned or found
 * among the children by GetData.
 */
using UnityEngine;
using I2.Loc;
using EasySelect;


//マップの名前
   public class DungenRoomName : MonoBehaviour
    {
        [TermsPopup("AREA_NAME")]
        public string roomNameKey;

        public FastTravelPointData ftPoint;
        //FastTravel済みのステージなのか
        public bool useFastTravel = false;
        public string GetRoomName()
        {
            return EasySelectLangManagerBase.Instance.GetTranslation(roomNameKey);
        }

        //FastTravelPointDataが登録されている場合は、FastTravel機能を使う
        public void FastTravel()
        {
            if (ftPoint != null)
            {
                ftPoint.FastTravel();
            }
        }
        public void GetData()
        {
            ftPoint = this.gameObject.GetComponentInChildren<FastTravelPointData>();
        }
    }
