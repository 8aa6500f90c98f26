/*
 * Checks a text field. After lowercasing and trimming it must be 4 to 15 characters long and use
 * only a to z, digits and spaces. On failure it puts a message in result_string. remove_space
 * collapses runs of spaces.
 */
using UnityEngine;

public class input_text_testor {
	public string result_string;
	//#############################
	public bool text_test(string in_text, string field_name){
		// Lowercasing first lets capitals pass, and trimming keeps edge spaces out of the length;
		// for example "  Ab1 " becomes "ab1", length 3, and fails.
		in_text = in_text.ToLower();
		in_text = in_text.Trim();
		int length_text = in_text.Length;
		if(length_text<4 || length_text> 15){
			result_string = field_name + " must be between 4 and 15 characters long.";
			// result_string is only written on failure, so after a success it still holds any
			// earlier message.
			return false;
		}
		
		for(int i=0; i<in_text.Length; i++){
			bool is_safe = false;
			string character = in_text[i]+"";
			character = character.ToLower();
			if(character == " " ||  
				character == "a" || character == "b" || 
				character == "c" || character == "d" || character == "e" 
				|| character == "f" || character == "g" || character == "h"){
				is_safe = true;
			}
			if(character == "i" || character == "j" || character == "k" || 
				character == "l" || character == "m" || character == "n" || 
				character == "o" || character == "p"){
				is_safe = true;
			}
			if(character == "q" || character == "r" || character == "s" || 
				character == "t" || character == "u" || 
				character == "v" || character == "w" || character == "x" || character == "y" || character == "z"){
				is_safe = true;
			}
			if(character == "1" || character == "2" || character == "3" || 
				character == "4" || character == "5" || character == "6" || character == "7" || character == "8" || 
				character == "9" || character == "0"){
				is_safe = true;
			}
			//*** 
			if(!is_safe){
				// The check stops at the first character that isn't allowed.
				result_string = "Please input alphanumeric characters only";
				return false;
			}
		}//end for.
		return true;
	}//end. text_test.
	
	/// <summary>
	/// Repeats until no double space is left; four spaces become two on one pass, then one on the
	/// next.
	/// </summary>
	public string remove_space(string instr){
		string resStr = instr;
		while(true){
			int index = resStr.IndexOf("  ");
			if(index == -1){
				break;
			}else{
				resStr = resStr.Replace("  ", " ");
			}
		}//end while.
		return resStr;
	}//end remove_space
}//end class.
