/// <summary>
/// Seven plist value kinds with implicit values 0 to 6, from dict_value to data_value.
/// </summary>
public enum PlistValueType
{
	dict_value,
	array_vaule,
	   
	number_value,
	boolean_vaule,
	string_vaule,
	date_value,
	data_value
	
}
