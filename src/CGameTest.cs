/*
 * Builds a NavWorldManager from a fixed string's bytes on a 6 by 6 grid, then logs its mesh data
 * of type 1 as six lines of six values.
 */
using UnityEngine;
using System.Text;

public class CGameTest : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
    {
        CNavWorld navWorld = new CNavWorld();
		NavWorldManager test = new NavWorldManager();
		string ss=@"000000000000000000000000000000000000";
		byte[] data =System.Text.Encoding.Default.GetBytes(ss);
		test.InitMesh(data,100,6,6,0,0,6);
		test.InitRoadsNew(data);
		printRoadDatas(test);
		Debug.Log("-------------------------------------------------------");
		printDatas(test,1);
    }

	private void printRoadDatas(NavWorldManager nwManager)
	{
	}

	private void printDatas(NavWorldManager nwManager,int type)
	{
		// Holds 6*6 = 36 values, read in row order. index runs from 0 to 35 across both loops, and
		// each inner loop builds one log line.
		uint[] datas=new uint[6*6];
		nwManager.GetMeshData(datas,datas.Length,type);
		int index=0;
		string strLine=string.Empty;
		for(int i=0;i<6;i++)
		{
			strLine=string.Empty;
			for(int j=0;j<6;j++)
			{
				strLine+=datas[index];
				index++;
			}
			Debug.Log(string.Empty+strLine);
		}
	}
}
