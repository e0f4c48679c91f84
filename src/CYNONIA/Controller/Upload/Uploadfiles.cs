/*
 * Renders an uploadify-based file uploader as one block of HTML and script. Each public property
 * is backed by a private field with a default value, and GetActiveJavaScript joins them into
 * several parts: a stylesheet link, script includes, a document-ready call that attaches uploadify
 * to the input File{Index}, a getChuan{Index} function that starts the queued upload, and a table
 * with the input and the queue div. Index is appended to both the input id and the function name,
 * so two controls on one page collide unless their Index values differ. Each completed upload
 * appends its stored path to the element named by backDocumentId.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
namespace CYNONIA.Controller.Upload
{
    public class Uploadfiles : System.Web.UI.UserControl
    {
        #region 属性

        /// <summary>
        /// Default paths are site-root relative, so they resolve the same from any page that hosts
        /// the control.
        /// </summary>
        private string _CSSPath = "/Controller/Upload/images/uploadify.css";
        private string _jqPath = "/Controller/Upload/js/jquery-1.4.2.min.js";
        private string _swfScriptPath = "/Controller/Upload/js/swfobject.js";
        private string _jqUploadScriptPath = "/Controller/Upload/js/jquery.uploadify.v2.1.4.min.js";
        private string _swfPath = "/Controller/Upload/images/uploadify.swf";
        private string _UploadScriptPath = "/Controller/Upload/Upload.ashx";
        private string _SelectButtonImgPath = "/Controller/Upload/images/select.png";
        /// <summary>
        /// Id of the page element that collects uploaded paths. The generated onComplete handler
        /// checks that the element exists before writing to it, so a page without it simply gets
        /// nothing appended.
        /// </summary>
        private string _backDocumentId = "Pics";
        private string _CancelImgPath = "/Controller/Upload/images/cancel.png";
        private string _fileDesc = "请选择上传文件";
        /// <summary>
        /// "*" is passed straight to the fileExt option.
        /// </summary>
        private string _fileExt = "*";
        private string _Uploadfolder = "/uploads";
        private string _fileQueueId = "fileQueue";
        /// <summary>
        /// Kept as a string because it is only concatenated into element ids and the JavaScript
        /// function name.
        /// </summary>
        private string _Index = "1";
        /// <summary>
        /// This one value feeds both simUploadLimit and queueSizeLimit in the generated options, so
        /// 999 caps both the parallel uploads and the queue length.
        /// </summary>
        private int _simUploadLimit = 999;
      
        /// <summary>
        ///返回上传结果文档ID 
        /// </summary>
        [System.ComponentModel.Description("返回上传结果文档ID")]
        public string backDocumentId {
            get { return _backDocumentId; }
            set { _backDocumentId = value; }
        }

        /// <summary>
        /// 允许同时上传数量
        /// </summary>
        [System.ComponentModel.Description("允许同时上传数量")]
        public int simUploadLimit {
            get { return _simUploadLimit; }
            set { _simUploadLimit = value; }
        }

        /// <summary>
        /// jquery上传脚本文件路径
        /// </summary>
        [System.ComponentModel.Description("jquery上传脚本文件路径")]
        public string jqUploadScriptPath {
            get { return _jqUploadScriptPath; }
            set { _jqUploadScriptPath = value; }
        }
       
        /// <summary>
        /// FLASH调用脚本文件路径
        /// </summary>
        [System.ComponentModel.Description("FLASH调用脚本文件路径")]
        public string swfScriptPath {
            get { return _swfScriptPath; }
            set { _swfScriptPath = value; }
        }
        /// <summary>
        /// jquery脚本文件路径
        /// </summary>
        [System.ComponentModel.Description("jquery脚本文件路径")]
        public string jqPath {
            get { return _jqPath; }
            set { _jqPath = value; }
        }
        /// <summary>
        /// CSS路径
        /// </summary>
        [System.ComponentModel.Description("CSS路径")]
        public string CSSPath {
            get { return _CSSPath; }
            set { _CSSPath = value; }
        }
        /// <summary>
        /// 上传状态进度条效果FLASH路径
        /// </summary>
        [System.ComponentModel.Description("上传状态进度条效果FLASH路径")]
        public string swfPath {
            get { return _swfPath; }
            set { _swfPath = value; }
        }
        /// <summary>
        /// 上传脚本路径
        /// </summary>
        [System.ComponentModel.Description("上传脚本路径")]
        public string UploadScriptPath {
            get { return _UploadScriptPath; }
            set { _UploadScriptPath = value; }
        }
        /// <summary>
        /// 选择按钮图片路径
        /// </summary>
        [System.ComponentModel.Description("选择按钮图片路径")]
        public string SelectButtonImgPath {
            get { return _SelectButtonImgPath; }
            set { _SelectButtonImgPath = value; }
        }
        /// <summary>
        /// 取消上传图片
        /// </summary>
        [System.ComponentModel.Description("取消上传图片")]
        public string CancelImgPath {
            get { return _CancelImgPath; }
            set { _CancelImgPath = value; }
        }
        /// <summary>
        /// 上传文件提示
        /// </summary>
        [System.ComponentModel.Description("上传文件提示")]
        public string fileDesc {
            get { return _fileDesc; }
            set { _fileDesc = value; }
        }
        /// <summary>
        /// 上传文件类型
        /// </summary>
        [System.ComponentModel.Description("上传文件类型")]
        public string fileExt {
            get { return _fileExt; }
            set { _fileExt = value; }
        }
        /// <summary>
        /// 上传文件存放目录
        /// </summary>
        [System.ComponentModel.Description("上传文件存放目录")]
        public string Uploadfolder {
            get { return _Uploadfolder; }
            set { _Uploadfolder = value; }
        }
        /// <summary>
        /// 队列ID号
        /// </summary>
        [System.ComponentModel.Description("队列ID号")]
        public string fileQueueId {
            get { return _fileQueueId; }
            set { _fileQueueId = value; }
        }
        /// <summary>
        /// 索引号，如果同一个页面有多个控件，此编号不能重复
        /// </summary>
        [System.ComponentModel.Description("索引号，如果同一个页面有多个控件，此编号不能重复")]
        public string Index {
            get { return _Index; }
            // Changing Index renames both File{Index} and getChuan{Index}, so any markup that
            // calls the function must use the same number.
            set { _Index = value; }
        }


        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Builds the whole fragment by concatenation, ending each line with Environment.NewLine.
        /// Property values go between quotes without escaping, so they must not contain ' or "
        /// characters.
        /// </summary>
        protected string GetActiveJavaScript()
        {
            string InitJavaScript = "<link href=\"" + CSSPath + "\" rel=\"stylesheet\" type=\"text/css\" />" + System.Environment.NewLine;
            InitJavaScript += "<script src=\"" + jqPath + "\" type=\"text/javascript\"></script>" + System.Environment.NewLine;
            InitJavaScript += "<script src=\"" + jqUploadScriptPath + "\" type=\"text/javascript\"></script>" + System.Environment.NewLine;
            InitJavaScript += "<script src=\"" + swfScriptPath + "\" type=\"text/javascript\"></script>" + System.Environment.NewLine;
            InitJavaScript += "<script type=\"text/javascript\" language=\"javascript\">" + System.Environment.NewLine;
            InitJavaScript += "$(document).ready(function () {" + System.Environment.NewLine;
            InitJavaScript += "$(\"#File" + Index + "\").uploadify({" + System.Environment.NewLine;
            // Appending ?ver= plus Math.random() gives every page load a different URL for the
            // Flash file and the upload handler, so the browser does not reuse a cached copy.
            InitJavaScript += "'uploader': '" + swfPath + "?ver='+Math.random()," + System.Environment.NewLine;
            InitJavaScript += "'fileExt': '" + fileExt + "'," + System.Environment.NewLine;
            InitJavaScript += "'fileDesc': '" + fileDesc + "'," + System.Environment.NewLine;
            InitJavaScript += "'script': '" + UploadScriptPath + "?ver='+Math.random()," + System.Environment.NewLine;
            // The button text is a single dot because buttonImg supplies the visible button.
            InitJavaScript += "'buttonText': '.'," + System.Environment.NewLine;
            InitJavaScript += "'buttonImg': '" + SelectButtonImgPath + "'," + System.Environment.NewLine;
            InitJavaScript += "'hideButton': 'false'," + System.Environment.NewLine;
            InitJavaScript += "'cancelImg': '" + CancelImgPath + "'," + System.Environment.NewLine;
            InitJavaScript += "'folder': '" + Uploadfolder + "'," + System.Environment.NewLine;
            InitJavaScript += "'queueID': '" + fileQueueId + "'," + System.Environment.NewLine;
            InitJavaScript += "'wmode': 'transparent'," + System.Environment.NewLine;
            // With auto false, selected files only wait in the queue; nothing is sent until
            // getChuan{Index} calls uploadifyUpload.
            InitJavaScript += "'auto': false," + System.Environment.NewLine;
            InitJavaScript += "'multi': true," + System.Environment.NewLine;
            InitJavaScript += "'simUploadLimit': " + simUploadLimit + "," + System.Environment.NewLine;
            InitJavaScript += "'queueSizeLimit': " + simUploadLimit + "," + System.Environment.NewLine;
            // The handler takes the part of the server response after the first "|" as the saved
            // file name. For example, the response "1|abc.jpg" with the default folder appends
            // "/uploads/abc.jpg" followed by CRLF to the backDocumentId element.
            InitJavaScript += "'onComplete': function (event, queueId, fileObj, response, data) {" + System.Environment.NewLine;
            InitJavaScript += "if(document.getElementById(\""+backDocumentId+"\")){";
            InitJavaScript += "document.getElementById(\"" + backDocumentId + "\").value=document.getElementById(\"" + backDocumentId + "\").value+\"" + Uploadfolder + "/\"+response.split(\"|\")[1]+\"\\r\\n\";" + System.Environment.NewLine;
            InitJavaScript += "}}," + System.Environment.NewLine;
            // The onAllComplete handler is emitted with an empty body.
            InitJavaScript += "'onAllComplete': function (event, data) {" + System.Environment.NewLine;
            InitJavaScript += "}" + System.Environment.NewLine;
            InitJavaScript += "});" + System.Environment.NewLine;
            InitJavaScript += "});" + System.Environment.NewLine;
            //编写从服务器传数据的语句
            InitJavaScript += "function getChuan" + Index + "() {" + System.Environment.NewLine;
            InitJavaScript += "$('#File" + Index + "').uploadifyUpload();" + System.Environment.NewLine;
            InitJavaScript += " var a = document.getElementById(\"" + fileQueueId + "\").innerText;" + System.Environment.NewLine;
            InitJavaScript += "if (a == \"\") {" + System.Environment.NewLine;
            InitJavaScript += "alert(\"请选择文件\");" + System.Environment.NewLine;
            InitJavaScript += "} else {" + System.Environment.NewLine;
            InitJavaScript += "}" + System.Environment.NewLine;
            InitJavaScript += "}" + System.Environment.NewLine;
            InitJavaScript += "</script>" + System.Environment.NewLine;
            // The first row holds the file input that uploadify attaches to and the upload image
            // that calls getChuan{Index}. The second row holds the queue div, whose id must equal
            // the queueID option set above.
            InitJavaScript += "<table border=\"0\" width=\"100%\" id=\"table1\" cellpadding=\"0\" style=\"border-collapse: collapse\">" + System.Environment.NewLine;
            InitJavaScript += "\t<tr>" + System.Environment.NewLine;
            // The upload image path is fixed here and cannot be changed through a property, unlike
            // the select and cancel images.
            InitJavaScript += "\t\t<td><li><input type=\"file\" name=\"File" + Index + "\" id=\"File" + Index + "\" /></li><li onclick=\"getChuan" + Index + "()\"><a href=\"#\" style=\"text-decoration: none;\"><img src=\"/Controller/Upload/images/upload.png\" style=\"border: 0px;\" /></a></li></td>";
            InitJavaScript += "\t</tr>" + System.Environment.NewLine;
            InitJavaScript += "\t<tr>" + System.Environment.NewLine;
            InitJavaScript += "\t\t<td><div id=\"" + fileQueueId + "\" style=\"clear:both;\"></div></td>" + System.Environment.NewLine;
            InitJavaScript += "\t</tr>" + System.Environment.NewLine;
            InitJavaScript += "</table>" + System.Environment.NewLine;
            return InitJavaScript;
        }
    }
}
