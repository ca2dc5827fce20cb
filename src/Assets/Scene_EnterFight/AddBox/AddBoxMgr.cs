/*
 * Alternates between the first two box objects and moves whichever one was handed out last.
 */
using UnityEngine;

public class AddBoxMgr : MonoBehaviour {

		public GameObject[] ItemBox;

		int ItemBox_Index = -1;

		//用完全局箱子，重新顺序生成箱子一次放在屏幕中间
		public GameObject F_getCurrentBoxObj(){
			ItemBox_Index++;
			// Wraps after index 1, so successive calls return 0, 1, 0, 1.
			if (ItemBox_Index >= 2) {
				ItemBox_Index = 0;
			}
			return ItemBox[ItemBox_Index];
		}

		public void F_setPosition(Vector3 n_Ver3){
			// Relies on a prior F_getCurrentBoxObj call, since the index starts at -1.
			ItemBox[ItemBox_Index].transform.localPosition = new Vector3(n_Ver3.x,n_Ver3.y,n_Ver3.z);
		}

}
