using System;
using System.Xml;
using System.Xml.Serialization;
using System.Net.Sockets;
using System.Data.SqlClient;
using System.Data.SqlTypes;

using Raltanex.Common;
using Raltanex.Utils;

namespace Raltanex.MyRepositoryNetwork
{
	#region 定义操作解析器

	/// <summary>
	/// Event data passed when a message has been read from the network. It carries the decoded
	/// NetDataObject to handlers.
	/// </summary>
	public class DataReadedEventArgs : System.EventArgs 
	{ 
		private NetDataObject _netDataObject;

		public NetDataObject NetDataObject
		{
			// The setter is public, so a handler can replace the object that later handlers will
			// see. Handlers therefore share one argument instance and can affect each other.
			set { _netDataObject = value;  }
			get	{	return _netDataObject;	} 
		} 

		/// <summary>
		/// The object passed in is stored as given. A null argument is accepted and simply read
		/// back as null.
		/// </summary>
		public DataReadedEventArgs(NetDataObject netDataObject) 
		{ 
			_netDataObject = netDataObject;
		} 
	}

	#endregion

	#region 定义操作命令

	/// <summary>
	/// The command codes have no explicit values, so each member's number is its position: Connect
	/// is 0, AutenticationRequest 1, SendFile 4, GetPlugins 5, and so on down to UpdateAlbum.
	/// Client and server must agree on these numbers, so inserting, removing or reordering a member
	/// shifts every later code and breaks any peer built from the older list. New commands belong
	/// at the end, as UpdateAlbum is.
	/// </summary>
	public enum MptCommandsEnum{
		/// <summary>
		/// Code 0 is also the default value of this enum. A zeroed or unassigned command field
		/// therefore reads as Connect.
		/// </summary>
		Connect,
		/// <summary>
		/// Codes 1 and 2 form the authentication exchange. The member names are part of the shared
		/// definition and are used as they stand.
		/// </summary>
		AutenticationRequest,
		AutenticationSuccess,
		/// <summary>
		/// Code 3. It takes no Xml documentation here, so any parameters are defined by whichever
		/// side handles it.
		/// </summary>
		RebuildIndexes,
		/// <summary>
		/// Code 4. Like the first four codes, it comes before the documented requests. Keeping it
		/// in place keeps GetPlugins at 5.
		/// </summary>
		SendFile,

		/// <summary>
		/// 获取插件列表;
		/// 参数：无;
		/// 返回：所有插件Xml 列表;
		/// </summary>
		GetPlugins,

		/// <summary>
		/// 获取所有的用户列表;
		/// 参数：无;
		/// 返回：一个 Xml格式的DataSet 对象;
		/// </summary>
		GetUsers,

		/// <summary>
		/// 获取自定义属性;
		/// 参数：无;
		/// 返回：一个 Xml格式的DataSet 对象;
		/// </summary>
		GetCustomProperties,

		/// <summary>
		/// 获取分类;
		/// 参数：属性 Id;
		/// 返回：一个 Xml格式的DataSet 对象;
		/// </summary>
		GetCategories,

		/// <summary>
		/// 获取所有的专辑列表;
		/// 参数：无;
		/// 返回：专辑Id + 专辑名称列表;
		/// </summary>
		GetAlbums,


		/// <summary>
		/// 获取专辑的文件列表;
		/// 参数：专辑Id;
		/// 返回：专辑所有成员 Xml 列表;
		/// </summary>
		GetAlbumMembers,

		/// <summary>
		/// 获取小专辑文件;
		/// 参数：一个 Xml 格式的 AlbumMemberStruct 结构对象;
		/// 返回：专辑成员为图片类型时， 传回小图文件的内容;
		/// </summary>
		GetAlbumMemberThumb,

		/// <summary>
		/// 获取中专辑文件;
		/// 参数：一个 Xml 格式的 AlbumMemberStruct 结构对象;
		/// 返回：专辑成员为图片类型时， 传回图文件的内容;
		/// </summary>
		GetAlbumMemberMiddleThumb,

		/// <summary>
		/// 获取大专辑文件;
		/// 参数：一个 Xml 格式的 AlbumMemberStruct 结构对象;
		/// 返回：专辑成员的物理文件的内容;
		/// </summary>
		GetAlbumMemberFile,

		/// <summary>
		/// 获取文件详细信息;
		/// 参数：一个 Xml 格式的 AlbumMemberStruct 结构对象;
		/// 返回：此文件的详细信息URI 列表;
		/// </summary>
		GetFileDetailInfo,

		/// <summary>
		/// 获取语音注释文件;
		/// 参数：一个 Xml 格式的 AlbumMemberStruct 结构对象;
		/// 返回：二进制语音文件;
		/// </summary>
		GetVoiceCommentFile,

		/// <summary>
		/// 获取数据库公用信息;
		/// 参数：无;
		/// 返回：数据集类型指示 + 最后保存时间 + 全文索引标记 + 自定义属性数目 + 分类数目 + 专辑数目;
		/// </summary>
		GetServerActivity,

		/// <summary>
		/// 获取所有的建用于全文失引索的字段列表;
		/// 参数：无;
		/// 返回：FieldId;NodeName|FieldId;NodeName...;
		/// </summary>
		GetFullTextKeys,


		/// <summary>
		/// 搜索;
		/// 参数：搜索语句;
		/// 返回：专辑Id + 专辑成员Id一个字符串;
		/// 搜索语句：FieldId=valued1 OR FieldId=valued2 AND FieldId=valued3 OR FieldId=valued4...
		/// 优先级：括号最高，逗号优先级大于分号，多条语句间的优先级为顺序执行;
		/// </summary>
		Search,
		
		/// <summary>
		/// 全文搜索;
		/// 参数：全文搜索语句+搜索类型;
		/// 搜索语句：AND  OR 并存;
		/// 优先级：括号最高，逗号优先级大于分号，多条语句间的优先级为顺序执行;
		/// 返回：专辑Id + 专辑成员Id一个字符串;
		/// </summary>
		SearchFullText,

		/// <summary>
		/// 插入自定义属性;
		/// 参数：此属性赋值的XML字符串;
		/// 返回：无;
		/// </summary>
		InsertCustomProperty,

		/// <summary>
		/// 插入分类;
		/// 参数：此属性赋值的XML字符串;
		/// 返回：无;
		/// </summary>
		InsertCategoryItem,

		/// <summary>
		/// 插入专辑;
		/// 参数：专辑名称;
		/// 返回：Id;
		/// </summary>
		InsertAlbum,

		/// <summary>
		/// 插入专辑的文件成员;
		/// 参数：一个 Xml 格式的 AlbumMemberStruct 结构对象 + 文件的二进制格式;
		/// 返回：Id;
		/// </summary>
		InsertAlbumMember,


		/// <summary>
		/// 插入专辑的文件的文件;
		/// 参数：一个 Xml 格式的 AlbumMemberStruct 结构对象 + 文件的二进制格式;
		/// 返回：Id;
		/// </summary>
		InsertVersion,

		/// <summary>
		/// 插入用户;
		/// 参数：Xml 存入的 Dataset 对象;
		/// 返回：Id;
		/// </summary>
		InsertUser,

		/// <summary>
		/// 追加语音注释;
		/// 参数：二进制的音频数据文件;
		/// 返回：Id;
		/// </summary>
		AppendVoiceComment,

		/// <summary>
		/// 更新分类;
		/// 参数：分类集合 Dataset;
		/// 返回：无;
		/// </summary>
		UpdateCategory,

		/// <summary>
		/// 更改文件所归属的专辑;
		/// 参数：CategoryId:CatagoryItemId:Album;
		/// 返回：无;
		/// </summary>
		UpdateCategoryOfAlbum,

		/// <summary>
		/// 一次更新多个自定义属性;
		/// 参数：UTF-8 编码的 Dataset 对象;
		/// 返回：UpdateType
		/// </summary>
		UpdateCustomProperty,

		/// <summary>
		/// 更新专辑成员(文件)的属性;
		/// 参数：一个 Xml 格式的 AlbumMemberStruct 结构对象;
		/// 返回：无;
		/// </summary>
		UpdateAlbumMember,

		/// <summary>
		/// 一次更新一组专辑成员(文件)的属性;
		/// 参数：一个专辑成员 Id集合
		///		  如：AlbumId1:AlbumMemberId1;AlbumId2:AlbumMemberId2;...;
		///		  更新文件属性的Xml 格式的 AlbumMemberStruct 结构对象;
		/// 返回：无;
		/// </summary>
		UpdateAlbumMembers,

		/// <summary>
		/// 更改专辑成员的当前版本;
		/// 参数：一个专辑成员 Id
		///		  如：AlbumId:AlbumMemberId:AlbumMemberVersionId;
		/// 返回：无;
		/// </summary>
		UpdateCurrentVersionOfAlbumMember,

		/// <summary>
		/// 更新用户;
		/// </summary>
		UpdateUser,

		/// <summary>
		/// 设置用户为管理员;
		/// </summary>
		UpdateUserAsAdministrator,

		/// <summary>
		/// 改变图像的大小，支持批处理方式;
		/// 参数：AlbumId1:AlbumMemberId1;AlbumId2:AlbumMemberId2;...;
		///       DigitalImageResizeType : Proportionateaspha + 横坐标 + 纵坐标 + 
		///       DigitalImageResizeType : Fix + 横坐标 + 纵坐标 + DigitalImageFormat + Quality;
		///       DigitalImageResizeType : FloatWidth + 横坐标 + FloatSpan;
		/// 返回：无;
		/// </summary>
		ResizeImage,

		/// <summary>
		/// 图像的翻转旋转;
		/// 参数：AlbumId1:AlbumMemberId1;AlbumId2:AlbumMemberId2;...;
		///       RotatetDigitalImageFlipType;
		/// 返回：无;
		/// </summary>
		RotateFlipImage,


		/// <summary>
		/// 对图像实施效果;
		/// 参数：AlbumId1:AlbumMemberId1;AlbumId2:AlbumMemberId2;...;
		///       DigitalImageDisplayEffect;
		/// 返回：无;
		/// </summary>
		ColorEffectOverImage,

		/// <summary>
		/// 删除自定义属性;
		/// 参数：自定义属性 Id;
		/// 返回：无;
		/// </summary>
		RemoveCustomProperty,

		/// <summary>
		/// 删除分类;
		/// 参数：CategoryId：CategoryItemId;
		/// 返回：无;
		/// </summary>
		RemoveCategoryItem,

		/// <summary>
		/// 删除专辑;
		/// 参数：专辑 Id;
		/// 返回：无;
		/// </summary>
		RemoveAlbum,

		/// <summary>
		/// 删除专辑的文件(成员)及其所有版分;
		/// 参数：专辑Id + 专辑成员 Id;
		/// 返回：无;
		/// </summary>
		RemoveAlbumMember,

		/// <summary>
		/// 删除语音注释;
		/// 参数：语音注释Id;
		/// 返回：无;
		/// </summary>
		RemoveVoiceComment,

		/// <summary>
		/// 删除用户;
		/// 参数：用户Id;
		/// 返回：无;
		/// </summary>
		RemoveUser,

		/// <summary>
		/// 删除所有的全文检索字段;
		/// 参数：无;
		/// 返回：无;
		/// </summary>
		RemoveFullTextKeys,

		/// <summary>
		/// 服务器向客户发送公用的响应消息;
		/// 参数：消息体;
		/// 返回：无;
		/// </summary>
		ServerPublicError,

		/// <summary>
		/// 服务器向客户发送服务器内部错误的响应消息;
		/// 参数：服务器异常的错误信息主体;
		/// 返回：无;
		/// </summary>
		ServerInternalError,

		/// <summary>
		/// 服务器向客户发送内部警告信息;
		/// 参数：服务器警告信息性的错误信息主体;
		/// 返回：无;
		/// </summary>
		ServerInternalWarning,


		/// <summary>
		/// 服务器对客户的事件通知;
		/// 参数：服务器警告信息性的错误信息主体;
		/// 返回：无;
		/// </summary>
		ServerEvent,

		/// <summary>
		/// 服务器对客户发送的响应;
		/// 参数：服务器响应消息体;
		/// 返回：无;
		/// </summary>
		ServerResponse,

		/// <summary>
		/// 更新专辑
		/// 参数：一个 Xml 格式的 AlbumStruct 结构对象;
		/// 返回：无;
		/// </summary>
		UpdateAlbum,

		/// <summary>
		/// Inserts a member that has no file of its own: the client sends an empty file in its place.
		/// Parameters and answer as InsertAlbumMember.
		/// </summary>
		InsertOnlyToRepository,

		/// <summary>
		/// Carries a thumbnail during an insert, first the small one, then the middle one; an empty
		/// message when the file has none.
		/// </summary>
		SendThumbnail
	}

	#endregion
}
