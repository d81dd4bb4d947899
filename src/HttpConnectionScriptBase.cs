/*
 * Describes a single HTTP request for the connection queue. Subclasses set the URL and the form
 * and header tables, and the queue reads them back. reciveResultData is the hook subclasses
 * override to copy fields out of the reply table; the base version accepts any reply.
 */
using System;
using System.Collections;

public class HttpConnectionScriptBase {
	
	private string			_url;
	private Hashtable		_sendForm;
	private Hashtable		_header;
	private Hashtable		_receive;
	
	void	Awake()
	{
		this._url = null;
		this._sendForm = null;
	}
	
	public Hashtable	getFormData()
	{
		return _sendForm;
	}
	
	/// <summary>
	/// Joins the entries as key=value pairs separated by '&amp;', in Hashtable enumeration order,
	/// which need not match insertion order. Values go in as ToString() output with no escaping
	/// added here. A null or empty form gives an empty string; {a:1} gives "a=1".
	/// </summary>
	public string	getFormDataToString()
	{
		if(this._sendForm == null){
			return string.Empty;
		}
		if(this._sendForm.Count <= 0){
			return string.Empty;
		}
		
		string	return_value = string.Empty;
		bool	is_first = true;
		foreach(DictionaryEntry variable in _sendForm){
			if(!is_first){
				return_value += '&';
			}
			is_first = false;
			return_value = return_value + variable.Key.ToString() + "=" + variable.Value.ToString();
		}
		return return_value;
	}
	
	protected void	setFormData(Hashtable sendForm)
	{
		this._sendForm = sendForm;
	}
	
	public Hashtable	getHeaderData()
	{
		return _header;
	}
	
	protected void	setHeaderData(Hashtable sendHeader)
	{
		this._header = sendHeader;
	}

	public string	getUrl()
	{
		return this._url;
	}

	public void	setUrl(string url)
	{
		this._url = url;
	}

	public virtual bool	isPostStreamReadLine()
	{
		return false;
	}

	public void	setReceiveHashTable(Hashtable receive)
	{
		this._receive = receive;
	}

	public Hashtable	getReceiveHashTable()
	{
		return _receive;
	}

	public virtual bool	reciveResultData(Hashtable reciveData)
	{
		return(true);
	}
}
