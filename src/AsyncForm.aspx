<%@ Page language="c#" Codebehind="AsyncForm.aspx.cs" AutoEventWireup="false" Inherits="WebTests.Async.AsyncForm" %>
