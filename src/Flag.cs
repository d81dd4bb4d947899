using UnityEngine;

/// <summary>
/// フラグ情報を保管するクラス
/// フラグがいずれかの状態で立っているかはここだけで判定する
/// </summary>
class Flag
{
	private uint flag;	//!< フラグ情報格納用

	public Flag()
	{
	}
	
	/// <summary>
	/// 指定したフラグを設定し、立っていない場合は立てる
	/// </summary>
	/// <param name="i_flag">I_flag フラグのデータ</param>
	public void addToFlag( uint i_flag )
	{
		// Bits already set are left as they are; only unset ones are added.
		if( isFlagOn( i_flag ) == false ) flag |= i_flag;
	}
	
	/// <summary>
	/// 指定したフラグを外す
	/// 指定したフラグが立っているときのみ処理を行う
	/// </summary>
	/// <param name="i_flag">I_flag フラグのデータ</param>
	public void deleteToFlag( uint i_flag )
	{
		// Bits are cleared only when all bits of i_flag are set, so a partly set mask leaves flag
		// untouched.
		if( isFlagOn( i_flag ) == true ) flag &= ~i_flag;
	}
	
	/// <summary>
	/// 指定したフラグが立っているかを判定する
	/// </summary>
	/// <returns><c>true</c>, if flag on was ised, <c>false</c> otherwise.</returns>
	/// <param name="i_flag">I_flag フラグのデータ</param>
	public bool isFlagOn( uint i_flag )
	{
		// True only when every bit of i_flag is set; a mask of 0 always counts as on.
		if( ( flag & i_flag ) == i_flag ) return true;
		return false;
	}
	
	/// <summary>
	/// フラグ情報が入っているかを判定
	/// </summary>
	/// <returns><c>true</c>, if empty was ised, <c>false</c> otherwise.</returns>
	public bool isEmpty()
	{
		if( flag == 0 ) return true;
		return false;
	}
	
	/// <summary>
	/// フラグ情報を空にする
	/// </summary>
	public void crearFlag()
	{
		flag = 0;
	}
}
