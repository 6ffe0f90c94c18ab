using System;

namespace SimpleJSON {
	/// <summary>
	/// JSONBinary 태그
	/// </summary>
	public enum JSONBinaryTag
	{	
		/// <summary>
		/// 배열 변수
		/// </summary>	
		Array = 1,
		
		/// <summary>
		/// 클래스 변수
		/// </summary>	
		Class = 2,
		
		/// <summary>
		/// 문장열 변수
		/// </summary>	
		Value = 3,
		
		/// <summary>
		/// 정수형 변수
		/// </summary>	
		IntValue = 4,
		
		/// <summary>
		/// 실수형 변수
		/// </summary>	
		DoubleValue = 5,
		
		/// <summary>
		/// 불리언 변수
		/// </summary>	
		BoolValue = 6,
		
		/// <summary>
		/// 부동 실수형 변수
		/// </summary>	
		FloatValue = 7
	}
}
