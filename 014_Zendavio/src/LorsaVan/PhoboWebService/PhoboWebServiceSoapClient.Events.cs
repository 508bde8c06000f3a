namespace Zendavio.LorsaVan.PhoboWebService {
    using System;
    using System.Net.Security;
    using System.Net.Sockets;
    using System.Collections.Generic;
    using System.ServiceModel.Channels;
    using System.ServiceModel;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class PhoboWebServiceSoapClient : System.ServiceModel.ClientBase<PhoboWebServiceSoap>, PhoboWebServiceSoap {
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> StoreFileChunkCompleted {
            add {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inValue = this.bf;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> observed = this.bf;
                do {
                    observed = inValue;
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newValue = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Combine(observed, value)));
                    inValue = System.Threading.Interlocked.CompareExchange<System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>>(ref this.bf, newValue, observed);
                }
                while (((object)observed != (object)inValue));
            }
            remove {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inValue = this.bf;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> observed = this.bf;
                do {
                    observed = inValue;
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newValue = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Remove(observed, value)));
                    inValue = System.Threading.Interlocked.CompareExchange<System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>>(ref this.bf, newValue, observed);
                }
                while (((object)observed != (object)inValue));
            }
        }
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> FinishFileUploadCompleted {
            add {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inValue = this.bg;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> observed = this.bg;
                do {
                    observed = inValue;
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newValue = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Combine(observed, value)));
                    inValue = System.Threading.Interlocked.CompareExchange<System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>>(ref this.bg, newValue, observed);
                }
                while (((object)observed != (object)inValue));
            }
            remove {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inValue = this.bg;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> observed = this.bg;
                do {
                    observed = inValue;
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newValue = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Remove(observed, value)));
                    inValue = System.Threading.Interlocked.CompareExchange<System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>>(ref this.bg, newValue, observed);
                }
                while (((object)observed != (object)inValue));
            }
        }
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> MergeReleaseCompleted {
            add {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inValue = this.bh;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> observed = this.bh;
                do {
                    observed = inValue;
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newValue = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Combine(observed, value)));
                    inValue = System.Threading.Interlocked.CompareExchange<System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>>(ref this.bh, newValue, observed);
                }
                while (((object)observed != (object)inValue));
            }
            remove {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inValue = this.bh;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> observed = this.bh;
                do {
                    observed = inValue;
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newValue = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Remove(observed, value)));
                    inValue = System.Threading.Interlocked.CompareExchange<System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>>(ref this.bh, newValue, observed);
                }
                while (((object)observed != (object)inValue));
            }
        }
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ClearMergeReleaseResultCompleted {
            add {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inValue = this.bi;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> observed = this.bi;
                do {
                    observed = inValue;
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newValue = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Combine(observed, value)));
                    inValue = System.Threading.Interlocked.CompareExchange<System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>>(ref this.bi, newValue, observed);
                }
                while (((object)observed != (object)inValue));
            }
            remove {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inValue = this.bi;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> observed = this.bi;
                do {
                    observed = inValue;
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newValue = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Remove(observed, value)));
                    inValue = System.Threading.Interlocked.CompareExchange<System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>>(ref this.bi, newValue, observed);
                }
                while (((object)observed != (object)inValue));
            }
        }
        public event System.EventHandler<GetMergeReleaseResultCompletedEventArgs> GetMergeReleaseResultCompleted {
            add {
                System.EventHandler<GetMergeReleaseResultCompletedEventArgs> inValue = this.bj;
                System.EventHandler<GetMergeReleaseResultCompletedEventArgs> observed = this.bj;
                do {
                    observed = inValue;
                    System.EventHandler<GetMergeReleaseResultCompletedEventArgs> newValue = ((System.EventHandler<GetMergeReleaseResultCompletedEventArgs>)(System.Delegate.Combine(observed, value)));
                    inValue = System.Threading.Interlocked.CompareExchange<System.EventHandler<GetMergeReleaseResultCompletedEventArgs>>(ref this.bj, newValue, observed);
                }
                while (((object)observed != (object)inValue));
            }
            remove {
                System.EventHandler<GetMergeReleaseResultCompletedEventArgs> inValue = this.bj;
                System.EventHandler<GetMergeReleaseResultCompletedEventArgs> observed = this.bj;
                do {
                    observed = inValue;
                    System.EventHandler<GetMergeReleaseResultCompletedEventArgs> newValue = ((System.EventHandler<GetMergeReleaseResultCompletedEventArgs>)(System.Delegate.Remove(observed, value)));
                    inValue = System.Threading.Interlocked.CompareExchange<System.EventHandler<GetMergeReleaseResultCompletedEventArgs>>(ref this.bj, newValue, observed);
                }
                while (((object)observed != (object)inValue));
            }
        }
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DumpPicturesCompleted {
            add {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inValue = this.bk;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> observed = this.bk;
                do {
                    observed = inValue;
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newValue = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Combine(observed, value)));
                    inValue = System.Threading.Interlocked.CompareExchange<System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>>(ref this.bk, newValue, observed);
                }
                while (((object)observed != (object)inValue));
            }
            remove {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inValue = this.bk;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> observed = this.bk;
                do {
                    observed = inValue;
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newValue = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Remove(observed, value)));
                    inValue = System.Threading.Interlocked.CompareExchange<System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>>(ref this.bk, newValue, observed);
                }
                while (((object)observed != (object)inValue));
            }
        }
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ReintegrateBaseDataCompleted {
            add {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inValue = this.bl;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> observed = this.bl;
                do {
                    observed = inValue;
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newValue = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Combine(observed, value)));
                    inValue = System.Threading.Interlocked.CompareExchange<System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>>(ref this.bl, newValue, observed);
                }
                while (((object)observed != (object)inValue));
            }
            remove {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inValue = this.bl;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> observed = this.bl;
                do {
                    observed = inValue;
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newValue = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Remove(observed, value)));
                    inValue = System.Threading.Interlocked.CompareExchange<System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>>(ref this.bl, newValue, observed);
                }
                while (((object)observed != (object)inValue));
            }
        }
        public event System.EventHandler<GetPublicationFiles2CompletedEventArgs> GetPublicationFiles2Completed {
            add {
                System.EventHandler<GetPublicationFiles2CompletedEventArgs> inValue = this.bm;
                System.EventHandler<GetPublicationFiles2CompletedEventArgs> observed = this.bm;
                do {
                    observed = inValue;
                    System.EventHandler<GetPublicationFiles2CompletedEventArgs> newValue = ((System.EventHandler<GetPublicationFiles2CompletedEventArgs>)(System.Delegate.Combine(observed, value)));
                    inValue = System.Threading.Interlocked.CompareExchange<System.EventHandler<GetPublicationFiles2CompletedEventArgs>>(ref this.bm, newValue, observed);
                }
                while (((object)observed != (object)inValue));
            }
            remove {
                System.EventHandler<GetPublicationFiles2CompletedEventArgs> inValue = this.bm;
                System.EventHandler<GetPublicationFiles2CompletedEventArgs> observed = this.bm;
                do {
                    observed = inValue;
                    System.EventHandler<GetPublicationFiles2CompletedEventArgs> newValue = ((System.EventHandler<GetPublicationFiles2CompletedEventArgs>)(System.Delegate.Remove(observed, value)));
                    inValue = System.Threading.Interlocked.CompareExchange<System.EventHandler<GetPublicationFiles2CompletedEventArgs>>(ref this.bm, newValue, observed);
                }
                while (((object)observed != (object)inValue));
            }
        }
        public event System.EventHandler<GetPublicationDownloadUrlCompletedEventArgs> GetPublicationDownloadUrlCompleted {
            add {
                System.EventHandler<GetPublicationDownloadUrlCompletedEventArgs> inValue = this.bn;
                System.EventHandler<GetPublicationDownloadUrlCompletedEventArgs> observed = this.bn;
                do {
                    observed = inValue;
                    System.EventHandler<GetPublicationDownloadUrlCompletedEventArgs> newValue = ((System.EventHandler<GetPublicationDownloadUrlCompletedEventArgs>)(System.Delegate.Combine(observed, value)));
                    inValue = System.Threading.Interlocked.CompareExchange<System.EventHandler<GetPublicationDownloadUrlCompletedEventArgs>>(ref this.bn, newValue, observed);
                }
                while (((object)observed != (object)inValue));
            }
            remove {
                System.EventHandler<GetPublicationDownloadUrlCompletedEventArgs> inValue = this.bn;
                System.EventHandler<GetPublicationDownloadUrlCompletedEventArgs> observed = this.bn;
                do {
                    observed = inValue;
                    System.EventHandler<GetPublicationDownloadUrlCompletedEventArgs> newValue = ((System.EventHandler<GetPublicationDownloadUrlCompletedEventArgs>)(System.Delegate.Remove(observed, value)));
                    inValue = System.Threading.Interlocked.CompareExchange<System.EventHandler<GetPublicationDownloadUrlCompletedEventArgs>>(ref this.bn, newValue, observed);
                }
                while (((object)observed != (object)inValue));
            }
        }
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CommitPublicationDownloadCompleted {
            add {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inValue = this.bo;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> observed = this.bo;
                do {
                    observed = inValue;
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newValue = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Combine(observed, value)));
                    inValue = System.Threading.Interlocked.CompareExchange<System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>>(ref this.bo, newValue, observed);
                }
                while (((object)observed != (object)inValue));
            }
            remove {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inValue = this.bo;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> observed = this.bo;
                do {
                    observed = inValue;
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newValue = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Remove(observed, value)));
                    inValue = System.Threading.Interlocked.CompareExchange<System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>>(ref this.bo, newValue, observed);
                }
                while (((object)observed != (object)inValue));
            }
        }
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ClearWebCacheCompleted {
            add {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inValue = this.bp;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> observed = this.bp;
                do {
                    observed = inValue;
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newValue = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Combine(observed, value)));
                    inValue = System.Threading.Interlocked.CompareExchange<System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>>(ref this.bp, newValue, observed);
                }
                while (((object)observed != (object)inValue));
            }
            remove {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inValue = this.bp;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> observed = this.bp;
                do {
                    observed = inValue;
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newValue = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Remove(observed, value)));
                    inValue = System.Threading.Interlocked.CompareExchange<System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>>(ref this.bp, newValue, observed);
                }
                while (((object)observed != (object)inValue));
            }
        }
        public event System.EventHandler<GetStampPackageUrlCompletedEventArgs> GetStampPackageUrlCompleted {
            add {
                System.EventHandler<GetStampPackageUrlCompletedEventArgs> inValue = this.bq;
                System.EventHandler<GetStampPackageUrlCompletedEventArgs> observed = this.bq;
                do {
                    observed = inValue;
                    System.EventHandler<GetStampPackageUrlCompletedEventArgs> newValue = ((System.EventHandler<GetStampPackageUrlCompletedEventArgs>)(System.Delegate.Combine(observed, value)));
                    inValue = System.Threading.Interlocked.CompareExchange<System.EventHandler<GetStampPackageUrlCompletedEventArgs>>(ref this.bq, newValue, observed);
                }
                while (((object)observed != (object)inValue));
            }
            remove {
                System.EventHandler<GetStampPackageUrlCompletedEventArgs> inValue = this.bq;
                System.EventHandler<GetStampPackageUrlCompletedEventArgs> observed = this.bq;
                do {
                    observed = inValue;
                    System.EventHandler<GetStampPackageUrlCompletedEventArgs> newValue = ((System.EventHandler<GetStampPackageUrlCompletedEventArgs>)(System.Delegate.Remove(observed, value)));
                    inValue = System.Threading.Interlocked.CompareExchange<System.EventHandler<GetStampPackageUrlCompletedEventArgs>>(ref this.bq, newValue, observed);
                }
                while (((object)observed != (object)inValue));
            }
        }
        public event System.EventHandler<CreateStampReplicationPackageCompletedEventArgs> CreateStampReplicationPackageCompleted {
            add {
                System.EventHandler<CreateStampReplicationPackageCompletedEventArgs> inValue = this.br;
                System.EventHandler<CreateStampReplicationPackageCompletedEventArgs> observed = this.br;
                do {
                    observed = inValue;
                    System.EventHandler<CreateStampReplicationPackageCompletedEventArgs> newValue = ((System.EventHandler<CreateStampReplicationPackageCompletedEventArgs>)(System.Delegate.Combine(observed, value)));
                    inValue = System.Threading.Interlocked.CompareExchange<System.EventHandler<CreateStampReplicationPackageCompletedEventArgs>>(ref this.br, newValue, observed);
                }
                while (((object)observed != (object)inValue));
            }
            remove {
                System.EventHandler<CreateStampReplicationPackageCompletedEventArgs> inValue = this.br;
                System.EventHandler<CreateStampReplicationPackageCompletedEventArgs> observed = this.br;
                do {
                    observed = inValue;
                    System.EventHandler<CreateStampReplicationPackageCompletedEventArgs> newValue = ((System.EventHandler<CreateStampReplicationPackageCompletedEventArgs>)(System.Delegate.Remove(observed, value)));
                    inValue = System.Threading.Interlocked.CompareExchange<System.EventHandler<CreateStampReplicationPackageCompletedEventArgs>>(ref this.br, newValue, observed);
                }
                while (((object)observed != (object)inValue));
            }
        }
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> MergeStampPackageCompleted {
            add {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inValue = this.bs;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> observed = this.bs;
                do {
                    observed = inValue;
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newValue = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Combine(observed, value)));
                    inValue = System.Threading.Interlocked.CompareExchange<System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>>(ref this.bs, newValue, observed);
                }
                while (((object)observed != (object)inValue));
            }
            remove {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inValue = this.bs;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> observed = this.bs;
                do {
                    observed = inValue;
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newValue = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Remove(observed, value)));
                    inValue = System.Threading.Interlocked.CompareExchange<System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>>(ref this.bs, newValue, observed);
                }
                while (((object)observed != (object)inValue));
            }
        }
        public event System.EventHandler<GetLastReplicationStampCompletedEventArgs> GetLastReplicationStampCompleted {
            add {
                System.EventHandler<GetLastReplicationStampCompletedEventArgs> inValue = this.bt;
                System.EventHandler<GetLastReplicationStampCompletedEventArgs> observed = this.bt;
                do {
                    observed = inValue;
                    System.EventHandler<GetLastReplicationStampCompletedEventArgs> newValue = ((System.EventHandler<GetLastReplicationStampCompletedEventArgs>)(System.Delegate.Combine(observed, value)));
                    inValue = System.Threading.Interlocked.CompareExchange<System.EventHandler<GetLastReplicationStampCompletedEventArgs>>(ref this.bt, newValue, observed);
                }
                while (((object)observed != (object)inValue));
            }
            remove {
                System.EventHandler<GetLastReplicationStampCompletedEventArgs> inValue = this.bt;
                System.EventHandler<GetLastReplicationStampCompletedEventArgs> observed = this.bt;
                do {
                    observed = inValue;
                    System.EventHandler<GetLastReplicationStampCompletedEventArgs> newValue = ((System.EventHandler<GetLastReplicationStampCompletedEventArgs>)(System.Delegate.Remove(observed, value)));
                    inValue = System.Threading.Interlocked.CompareExchange<System.EventHandler<GetLastReplicationStampCompletedEventArgs>>(ref this.bt, newValue, observed);
                }
                while (((object)observed != (object)inValue));
            }
        }
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> UpdateDesignVersionCompleted {
            add {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inValue = this.bu;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> observed = this.bu;
                do {
                    observed = inValue;
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newValue = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Combine(observed, value)));
                    inValue = System.Threading.Interlocked.CompareExchange<System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>>(ref this.bu, newValue, observed);
                }
                while (((object)observed != (object)inValue));
            }
            remove {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inValue = this.bu;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> observed = this.bu;
                do {
                    observed = inValue;
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newValue = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Remove(observed, value)));
                    inValue = System.Threading.Interlocked.CompareExchange<System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>>(ref this.bu, newValue, observed);
                }
                while (((object)observed != (object)inValue));
            }
        }
        public event System.EventHandler<GetOrderInfoCompletedEventArgs> GetOrderInfoCompleted {
            add {
                System.EventHandler<GetOrderInfoCompletedEventArgs> inValue = this.bv;
                System.EventHandler<GetOrderInfoCompletedEventArgs> observed = this.bv;
                do {
                    observed = inValue;
                    System.EventHandler<GetOrderInfoCompletedEventArgs> newValue = ((System.EventHandler<GetOrderInfoCompletedEventArgs>)(System.Delegate.Combine(observed, value)));
                    inValue = System.Threading.Interlocked.CompareExchange<System.EventHandler<GetOrderInfoCompletedEventArgs>>(ref this.bv, newValue, observed);
                }
                while (((object)observed != (object)inValue));
            }
            remove {
                System.EventHandler<GetOrderInfoCompletedEventArgs> inValue = this.bv;
                System.EventHandler<GetOrderInfoCompletedEventArgs> observed = this.bv;
                do {
                    observed = inValue;
                    System.EventHandler<GetOrderInfoCompletedEventArgs> newValue = ((System.EventHandler<GetOrderInfoCompletedEventArgs>)(System.Delegate.Remove(observed, value)));
                    inValue = System.Threading.Interlocked.CompareExchange<System.EventHandler<GetOrderInfoCompletedEventArgs>>(ref this.bv, newValue, observed);
                }
                while (((object)observed != (object)inValue));
            }
        }
        public event System.EventHandler<GetCurrentPricesCompletedEventArgs> GetCurrentPricesCompleted {
            add {
                System.EventHandler<GetCurrentPricesCompletedEventArgs> inValue = this.bw;
                System.EventHandler<GetCurrentPricesCompletedEventArgs> observed = this.bw;
                do {
                    observed = inValue;
                    System.EventHandler<GetCurrentPricesCompletedEventArgs> newValue = ((System.EventHandler<GetCurrentPricesCompletedEventArgs>)(System.Delegate.Combine(observed, value)));
                    inValue = System.Threading.Interlocked.CompareExchange<System.EventHandler<GetCurrentPricesCompletedEventArgs>>(ref this.bw, newValue, observed);
                }
                while (((object)observed != (object)inValue));
            }
            remove {
                System.EventHandler<GetCurrentPricesCompletedEventArgs> inValue = this.bw;
                System.EventHandler<GetCurrentPricesCompletedEventArgs> observed = this.bw;
                do {
                    observed = inValue;
                    System.EventHandler<GetCurrentPricesCompletedEventArgs> newValue = ((System.EventHandler<GetCurrentPricesCompletedEventArgs>)(System.Delegate.Remove(observed, value)));
                    inValue = System.Threading.Interlocked.CompareExchange<System.EventHandler<GetCurrentPricesCompletedEventArgs>>(ref this.bw, newValue, observed);
                }
                while (((object)observed != (object)inValue));
            }
        }
        public event System.EventHandler<GetDesignDataPackageInfoCompletedEventArgs> GetDesignDataPackageInfoCompleted {
            add {
                System.EventHandler<GetDesignDataPackageInfoCompletedEventArgs> inValue = this.bx;
                System.EventHandler<GetDesignDataPackageInfoCompletedEventArgs> observed = this.bx;
                do {
                    observed = inValue;
                    System.EventHandler<GetDesignDataPackageInfoCompletedEventArgs> newValue = ((System.EventHandler<GetDesignDataPackageInfoCompletedEventArgs>)(System.Delegate.Combine(observed, value)));
                    inValue = System.Threading.Interlocked.CompareExchange<System.EventHandler<GetDesignDataPackageInfoCompletedEventArgs>>(ref this.bx, newValue, observed);
                }
                while (((object)observed != (object)inValue));
            }
            remove {
                System.EventHandler<GetDesignDataPackageInfoCompletedEventArgs> inValue = this.bx;
                System.EventHandler<GetDesignDataPackageInfoCompletedEventArgs> observed = this.bx;
                do {
                    observed = inValue;
                    System.EventHandler<GetDesignDataPackageInfoCompletedEventArgs> newValue = ((System.EventHandler<GetDesignDataPackageInfoCompletedEventArgs>)(System.Delegate.Remove(observed, value)));
                    inValue = System.Threading.Interlocked.CompareExchange<System.EventHandler<GetDesignDataPackageInfoCompletedEventArgs>>(ref this.bx, newValue, observed);
                }
                while (((object)observed != (object)inValue));
            }
        }
        public event System.EventHandler<CheckForUpdatedDesignsCompletedEventArgs> CheckForUpdatedDesignsCompleted {
            add {
                System.EventHandler<CheckForUpdatedDesignsCompletedEventArgs> inValue = this.bz;
                System.EventHandler<CheckForUpdatedDesignsCompletedEventArgs> observed = this.bz;
                do {
                    observed = inValue;
                    System.EventHandler<CheckForUpdatedDesignsCompletedEventArgs> newValue = ((System.EventHandler<CheckForUpdatedDesignsCompletedEventArgs>)(System.Delegate.Combine(observed, value)));
                    inValue = System.Threading.Interlocked.CompareExchange<System.EventHandler<CheckForUpdatedDesignsCompletedEventArgs>>(ref this.bz, newValue, observed);
                }
                while (((object)observed != (object)inValue));
            }
            remove {
                System.EventHandler<CheckForUpdatedDesignsCompletedEventArgs> inValue = this.bz;
                System.EventHandler<CheckForUpdatedDesignsCompletedEventArgs> observed = this.bz;
                do {
                    observed = inValue;
                    System.EventHandler<CheckForUpdatedDesignsCompletedEventArgs> newValue = ((System.EventHandler<CheckForUpdatedDesignsCompletedEventArgs>)(System.Delegate.Remove(observed, value)));
                    inValue = System.Threading.Interlocked.CompareExchange<System.EventHandler<CheckForUpdatedDesignsCompletedEventArgs>>(ref this.bz, newValue, observed);
                }
                while (((object)observed != (object)inValue));
            }
        }
        public event System.EventHandler<CheckForUpdatesCompletedEventArgs> CheckForUpdatesCompleted {
            add {
                System.EventHandler<CheckForUpdatesCompletedEventArgs> inValue = this.ca;
                System.EventHandler<CheckForUpdatesCompletedEventArgs> observed = this.ca;
                do {
                    observed = inValue;
                    System.EventHandler<CheckForUpdatesCompletedEventArgs> newValue = ((System.EventHandler<CheckForUpdatesCompletedEventArgs>)(System.Delegate.Combine(observed, value)));
                    inValue = System.Threading.Interlocked.CompareExchange<System.EventHandler<CheckForUpdatesCompletedEventArgs>>(ref this.ca, newValue, observed);
                }
                while (((object)observed != (object)inValue));
            }
            remove {
                System.EventHandler<CheckForUpdatesCompletedEventArgs> inValue = this.ca;
                System.EventHandler<CheckForUpdatesCompletedEventArgs> observed = this.ca;
                do {
                    observed = inValue;
                    System.EventHandler<CheckForUpdatesCompletedEventArgs> newValue = ((System.EventHandler<CheckForUpdatesCompletedEventArgs>)(System.Delegate.Remove(observed, value)));
                    inValue = System.Threading.Interlocked.CompareExchange<System.EventHandler<CheckForUpdatesCompletedEventArgs>>(ref this.ca, newValue, observed);
                }
                while (((object)observed != (object)inValue));
            }
        }
    }
}
